/*
 * Animates one item flying into another along a connecting line. Play loads the source and
 * destination prefabs once and places them at SrcPoint and DstPoint. Two seconds later Move sends
 * the source item to the destination while a line stretched between them shrinks. Both items and
 * the line are destroyed two seconds after the arrival. Start puts up a guide mask when the
 * component first runs.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectItemCollect : MonoBehaviour
    {
        /// <summary>
        /// Length of the line prefab at scale 1, used to stretch it across the gap.
        /// </summary>
        private const float LineLength = 4.9f;
        private const float FlyTime = 1.9f;

        public string SrcBundle;
        public string SrcPrefab;
        public Vector2 SrcPoint;

        public string DstBundle;
        public string DstPrefab;
        public Vector2 DstPoint;

        private Transform _transItem1;
        private Transform _transItem2;
        private Transform _transLine;

        private void Start()
        {
            FreeGuideMgr.ShowGuideMask(3f + 3f);
        }

        public void Play()
        {
            if (_transItem1 == null)
            {
                _transItem1 = Asset.LoadPrefab(transform, SrcBundle, SrcPrefab).transform;
            }
            // Positions are world positions, set again on each Play even when the loaded prefab is
            // reused.
            _transItem1.position = SrcPoint;

            if (_transItem2 == null)
            {
                _transItem2 = Asset.LoadPrefab(transform, DstBundle, DstPrefab).transform;
            }
            _transItem2.position = DstPoint;

            // Move runs after 2 s, so both items sit visibly in place before anything moves.
            Invoke("Move", 2f);
        }

        private void Move()
        {
            _transItem1.gameObject.RunAction(GAction.Sequence(
                    GAction.DelayTime(1f),
                    GAction.MoveTo(FlyTime, _transItem2.transform.localPosition).Ease(EaseType.CubicIn),
                    GAction.DelayTime(2f),
                    GAction.CallFunc(() =>
                    {
                        Destroy(_transItem1.gameObject);
                        Destroy(_transItem2.gameObject);
                    })
                ));

            //连线
            if (_transLine == null)
            {
                _transLine = Asset.LoadPrefab(transform, "effect", "ui_unlock_public01").transform;
            }

            // After a 1 s wait the line's x scale shrinks to 0 over the flight time while the line
            // moves along with the item.
            _transLine.gameObject.RunAction(GAction.Sequence(
                     GAction.DelayTime(1f),
                     GAction.ScaleTo(FlyTime, 0, 1).Ease(EaseType.CubicIn)
             ));

            _transLine.gameObject.RunAction(GAction.Sequence(
                     GAction.DelayTime(1f),
                     GAction.MoveTo(FlyTime, _transItem2.transform.localPosition).Ease(EaseType.CubicIn),
                     GAction.DelayTime(2f),
                     GAction.CallFunc(() =>
                     {
                         Destroy(_transLine.gameObject);
                     })
             ));

            // The line is rotated by the signed angle from Vector2.left to SrcPoint minus
            // DstPoint, anchored at SrcPoint and stretched to distance / 4.9, so a 9.8 unit gap
            // gives x scale 2; these settings apply at once, before the delayed actions begin.
            var deltaVector = SrcPoint - DstPoint;
            var z = Vector2.SignedAngle(Vector2.left, deltaVector);
            _transLine.localEulerAngles = new Vector3(0, 0, z);
            _transLine.position = SrcPoint;
            _transLine.localScale = new Vector3(Vector2.Distance(SrcPoint, DstPoint) / LineLength, 1, 1);
        }

        public Vector3 GetBeginPosition()
        {
            // Converts the screen centre through the UI canvas camera into world space, keeping
            // this object's z.
            var cx = Screen.width / 2f;
            var cy = Screen.height / 2f;

            var startPoint = UI.canvas.GetComponent<Canvas>().worldCamera.ScreenToWorldPoint(new Vector3(cx, cy, 0));
            return new Vector3(startPoint.x, startPoint.y, transform.position.z);
        }
    }
}
