/*
 * Moves an item icon from ptFrom to ptTo. Start places it, loads its sprite from the item config,
 * waits two seconds, then flies it to ptTo while it shrinks to half scale, and removes it on
 * arrival. The HideInInspector fields must be set before Start. SwitchItemIcon picks a sprite from
 * a fixed table. DropCrystal scatters the icon near a point and then sends it to a destination.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectCrystalFly : MonoBehaviour 
    {
        [HideInInspector]
        public Vector2 ptFrom;
        [HideInInspector]
        public Vector2 ptTo;
        [HideInInspector]
        public int seatId;
        [HideInInspector]
        public int itemCount;
        [HideInInspector]
        public int itemId;
        [HideInInspector]
        public int evtId;
        public Sprite[] sprites;
        public SpriteRenderer _renderer;

        void Start () {
            InitItemIcon ();
            gameObject.transform.localPosition = ptFrom;
            var distance = Vector2.Distance (ptFrom, ptTo);
            // Flight time grows with the log of the distance. 999 units gives log10(1000)/3.5 ≈
            // 0.86 s, 99 units gives 2/3.5 ≈ 0.57 s, and zero distance gives zero.
            var flightTime = Mathf.Log10 (distance + 1) / 3.5f;
            
            gameObject.RunAction(
                GAction.Sequence(
                    GAction.DelayTime(2f),
                    GAction.Spawn(
                        GAction.MoveTo(flightTime,ptTo).Ease(EaseType.QuadIn),
                        GAction.ScaleTo(flightTime,0.5f,0.5f,1f)
                    ),
                    GAction.RemoveSelf()
                )
            );
            
        }

        private void InitItemIcon() {
            var itemInfo = Config.GetItem (itemId);
            // An itemId with no config entry leaves the renderer's current sprite as it is.
            if (itemInfo == null)
                return; 
            Debug.Log ("itemInfo.icon" + itemInfo.icon);
            _renderer.sprite = Asset.LoadSprite ("atlas_icon", itemInfo.icon);
        }

        /// <summary>
        /// Four specific ids map to sprite indices 0 to 3, and every other id falls back to index
        /// 0. The array therefore needs four entries to serve those ids.
        /// </summary>
        private Sprite SwitchItemIcon(int itemId) {
            switch (itemId) {
            case 3111:
                return sprites[0];
            case 3112:
                return sprites[1];
            case 3113:
                return sprites[2];
            case 3114:
                return sprites[3];
            default:
                return sprites[0];
            }
        }

        private void DropCrystal(Vector2 fromPos, Vector2 desPos)
        {
            // randomA sends the point left or right and randomB only upward. The first hop lands
            // within 100 units of fromPos on each axis, and the second goes further the same way
            // by up to 40 horizontally and 20 vertically.
            var randomA = Random.Range (-1f, 1f);
            var randomB = Random.Range (0f, 1f);
            Vector2 desPos2 = new Vector2 (fromPos.x + randomA * 100, fromPos.y + randomB * 100);
            Vector2 desPos3 = new Vector2 (desPos2.x + randomA * 40, desPos2.y + randomB * 20);
            // Both hop points go to Utils.Clamp with a box inset 150 units from the low x and y
            // bounds, 150 from the UI width and 100 from the UI height.
            Utils.Clamp (ref desPos2, new Vector2 (150f, 150f), new Vector2 (Position.uiWidth - 150f, Position.uiHeight - 100f));
            Utils.Clamp (ref desPos3, new Vector2 (150f, 150f), new Vector2 (Position.uiWidth - 150f, Position.uiHeight - 100f));
            // After a 0.5 s delay the icon shows, hops out over 0.35 s while its scale pops, and
            // holds for 2.5 s. It then shrinks and moves to desPos in 0.3 s and removes itself.
            gameObject.RunAction(
                GAction.Sequence(
                    GAction.DelayTime(0.5f),
                    GAction.Show(),
                    GAction.CallFunc(()=>{

                    }),
                    GAction.Spawn(
                        GAction.Sequence(
                            GAction.ScaleTo(0.1f, 0.6f, 0.6f, 1f),
                            GAction.ScaleTo(0.12f,1.2f,1.2f,1f),
                            GAction.ScaleTo(0.1f,1f,1f,1f)
                        ),
                        GAction.Sequence(
                            GAction.MoveTo(0.25f, desPos2),
                            GAction.MoveTo(0.1f, desPos3),
                            GAction.DelayTime(2.5f),
                            GAction.Spawn(
                                GAction.ScaleTo(0.3f, 0.5f, 0.5f, 1f),
                                GAction.Sequence(
                                    GAction.MoveTo(0.3f, desPos),
                                    GAction.RemoveSelf()
                                )
                            )
                        )
                    )
                )
            ); 
        }
    }
}
