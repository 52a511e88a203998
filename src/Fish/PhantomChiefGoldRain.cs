/*
 * Rains forty coins on the wheel screen. Start uses the child "coin" as the first coin and clones
 * the rest under tPrarent. Each coin stays hidden at (35, 0), appears after a staggered delay,
 * moves through five random points at 0.3 s each, fades out over 0.2 s and removes itself. The
 * object itself is destroyed after 3.5 seconds.
 */
using UnityEngine;
using System;
using DG.Tweening;
using TMPro;

namespace Fish
{
    //转盘开始后的动画效果
    public class PhantomChiefGoldRain : MonoBehaviour
    {
        public GameObject coin;
        public Transform tPrarent;
        // Use this for initialization

        void Start()
        {
            int num = 40;
            coin = transform.Find("coin").gameObject;
            for (int i = 0; i < num; i++)
            {
                var item = Copy(i);
                item.SetActive(false);
                item.gameObject.SetActive(false);
                item.transform.localPosition = new Vector3(35, 0, 0);
                var pts = _RandPts(item.transform.localPosition, UnityEngine.Random.Range(-1f, 1f));
                // Coin i waits i*0.1 s, so coin 39 starts at 3.9 s; each flight then lasts 1.7 s.
                item.gameObject.RunAction(GAction.Sequence(
                    GAction.DelayTime((i * 3f / 30f)),
                    GAction.Show(),
                    GAction.Spawn(
                        GAction.Sequence(
                            GAction.MoveTo(0.3f, pts[0]),
                            GAction.MoveTo(0.3f, pts[1]),
                            GAction.MoveTo(0.3f, pts[2]),
                            GAction.MoveTo(0.3f, pts[3]),
                            GAction.MoveTo(0.3f, pts[4]),
                            GAction.FadeTo(1f / 5,0),
                            GAction.RemoveSelf()
                            )
                        )
                   ));

            }
            Destroy(gameObject, 3.5f);
        }
        GameObject Copy(int index)
        {
            // Index 0 reuses the template itself. Clones go to sibling index 0, so they draw
            // behind the children already there.
            GameObject obj = coin;
            if (index > 0)
            {
                obj = GameObject.Instantiate(coin,tPrarent);
                obj.transform.SetSiblingIndex(0);
             }
            return obj;
        }

        Vector2[] _RandPts(Vector2 pos, float r0)
        {
            // The sign of r0 makes every point drift the same way sideways.
            int node = r0 > 0 ? 1 : -1;
            // Both values are drawn once per coin: xx lies between -25 and -5, and txX between 120
            // and 145.
            float xx = -5 - UnityEngine.Random.Range(0f, 1f) * 20;
            float txX = 120 + UnityEngine.Random.Range(0f, 1f) * 25;
            // Before jitter, the y offsets rise to 50 and 60 above the start, then drop to 60
            // below, then 180 to 205 below, then a further 5 to 25 lower.
            var pt1 = new Vector2(pos.x + node * UnityEngine.Random.Range(0f, 1f) * 40, pos.y + 50);
            var pt2 = new Vector2(pt1.x + node * 30 * UnityEngine.Random.Range(0f, 1f), pt1.y + 10);
            var pt3 = new Vector2(pt2.x + node * 50 * UnityEngine.Random.Range(0f, 1f), pt2.y - 120);
            var pt4 = new Vector2(pt3.x + node * 20 * UnityEngine.Random.Range(0f, 1f), pt3.y - txX);
            var pt5 = new Vector2(pt4.x + node * 10 * UnityEngine.Random.Range(0f, 1f), pt4.y + xx);      
            var pt6 = new Vector2(pt5.x , pt5.y + xx);            
            // The first point jitters only vertically (up to 40). Later points jitter 10 to 20
            // sideways and 10 to 40 vertically.
            _RandPos(ref pt1, 0, 40);
            _RandPos(ref pt2, 10, 10);
            _RandPos(ref pt3, 10, 10);
            _RandPos(ref pt4, 20, 40);
            _RandPos(ref pt5, 10, 20);
            _RandPos(ref pt6, 10, 20);
            return new Vector2[] { pt1, pt2, pt3, pt4, pt5, pt6 };
        }

        void _RandPos(ref Vector2 pos, float x, float y)
        {
            pos.x = pos.x + UnityEngine.Random.Range(-x, x);
            pos.y = pos.y + UnityEngine.Random.Range(-y, y);
        }

    }

}
