/*
 * Bursts ten coins from ptFrom to desPos. Start uses the child "coin" as the first coin and clones
 * nine more under tPrarent. Each coin stays hidden, waits a staggered delay, appears, hops through
 * five random points near ptFrom, pauses, flies to desPos, plays a sound and removes itself. The
 * whole object is destroyed after 3.5 seconds.
 */
using DG.Tweening;
using UnityEngine;

namespace Fish
{
    public class MiniGameGoldFly : MonoBehaviour
    {
        public GameObject coin;
        public Vector2 ptFrom;
        public Vector2 ptTo;
        public Transform tPrarent;
        public Vector2 desPos;
        public float goldDelayTime = 1f;
        void Start()
        {
            int num = 10;
            float secondTime = 1;
            coin = transform.Find("coin").gameObject;
            for(int i=0;i<num;i++)
            {
                var item = Copy(i);
                item.SetActive(false);
                float dis = (Vector2.Distance(ptFrom, ptTo)) / 600f;
                if (dis > secondTime)
                {
                    secondTime = dis;
                }
                // Each coin's delay is 0.75 + 1.2*i/30 seconds, so coin 0 starts at 0.75 s and
                // coin 9 at 1.11 s. Its path then takes about 1.14 s.
                item.transform.localPosition = ptFrom;
                var pts = _RandPts(ptFrom, Random.Range(-1f, 1f));
                item.RunAction(GAction.Sequence(
                    GAction.DelayTime((0.75f + 1.2f * (float)i / 30f)),
                    GAction.Show(),
                    GAction.Sequence(
                        GAction.MoveTo((1f/15f), pts[0]),
                        GAction.MoveTo((1f/30f), pts[1]),
                        GAction.MoveTo((1f/10f), pts[2]),
                        GAction.MoveTo((1f/15f), pts[3]),
                        GAction.MoveTo((1f/6),pts[4]).Ease(EaseType.ExpoIn),
                        GAction.DelayTime(0.3f),
                        GAction.MoveTo(0.4f,desPos),
                        GAction.CallFunc(() => { Audio.PlayEffect("gold_fly"); }),
                        GAction.DelayTime(0.01f)
                        ),
                    GAction.RemoveSelf()));
               
            }
            // The last coin finishes around 2.25 s, inside this 3.5 second limit.
            Destroy(gameObject, 3.5f);
        }
        GameObject Copy(int index)
        {
            // Index 0 reuses the template itself. Clones go to sibling index 0, so they draw
            // behind the children already there.
            GameObject obj = coin;
            if (index > 0)
            {
                obj = GameObject.Instantiate(coin, tPrarent);
                obj.transform.SetSiblingIndex(0);
            }
            return obj;
        }
        Vector2[] _RandPts(Vector2 pos,float r0)
        {
            // The sign of r0 makes all five hops drift the same way, left or right.
            int node = r0 > 0 ? 1 : -1;
            // Before jitter, the y offsets step to 50, 90 and 120 below the start, then climb back
            // to 90 and finally 40 below.
            var pt1 = new Vector2(pos.x + node * Random.Range(0f, 1f) * 10, pos.y - 50);
            var pt2 = new Vector2(pt1.x + node * 40 * Random.Range(0f, 1f), pt1.y - 40);
            var pt3 = new Vector2(pt2.x + node * 30 * Random.Range(0f, 1f), pt2.y - 30);
            var pt4 = new Vector2(pt3.x + node * 20 * Random.Range(0f, 1f) , pt3.y + 30);
            var pt5 = new Vector2(pt4.x + node * 10 * Random.Range(0f, 1f) , pt4.y + 50);
            // The first point jitters only vertically (up to 20). The others jitter 10 sideways
            // (20 for the last) and 20 vertically.
            _RandPos(ref pt1, 0, 20);
            _RandPos(ref pt2, 10, 20);
            _RandPos(ref pt3, 10, 20);
            _RandPos(ref pt4, 10, 20);
            _RandPos(ref pt5, 20, 20);
            return new Vector2[] { pt1, pt2, pt3, pt4, pt5 };
        }
      /// <summary>
      /// Moves pos in place by a random amount within plus or minus x and y; a zero range leaves
      /// that axis unchanged.
      /// </summary>
      void _RandPos(ref Vector2 pos,float x,float y)
        {
            pos.x = pos.x + Random.Range(-x,x);
            pos.y = pos.y + Random.Range(-y, y);
        }
    }

}
