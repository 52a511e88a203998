/*
 * Sprays 40 coins from fromPos. Each coin hops along five jittered points beside the start, then
 * drops to destPos and removes itself. Coin i starts after i/30 s, so the last one starts at 1.3
 * s.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish{
    public class GameEffectGoldEruptionFall : MonoBehaviour {

        private const float COIN_SIZE = 56;
        public GameObject coin;
        public Text gold_text;

        public Vector2 fromPos;
        public Vector2 destPos;

        public Transform tPrarent;

        public int evtId;

        void Start () {
            // The coin child is reused as the first copy, so it must exist when Start runs.
            coin = transform.Find("coin").gameObject;
            for (int i = 0; i < 40; i ++) {
                GameObject copy = Copy(i);
                copy.SetActive(false);
                Vector2[] pts = _RandPts(fromPos, Random.Range(-1f, 1f));
                copy.RunAction(
                GAction.Sequence(
                GAction.DelayTime((i / 30f)),
                GAction.Show(),
                GAction.MoveTo(0.2f, pts[0]),
                GAction.MoveTo(0.2f, pts[1]),
                GAction.MoveTo(0.2f, pts[2]),
                GAction.MoveTo(0.2f, pts[3]),
                GAction.MoveTo(0.3f, pts[4]),
                GAction.MoveTo(0.4f, destPos).Ease(EaseType.QuadIn),
                GAction.DelayTime((8f/60f)),
                GAction.RemoveSelf()
                )
                );
            }
        }

        private GameObject Copy(int index) 
        {
            GameObject copy = coin;
            // Clones go to sibling index 0, behind every existing child.
            if (index > 0) 
            {
                copy = Instantiate(coin, transform);
                copy.transform.SetSiblingIndex(0);
            }

            return copy;
        }

        private Vector2[] _RandPts(Vector2 pos, float r) 
        {
            // r only picks the side. Before jitter, fromPos (0,0) with n = 1 gives (0,-40),
            // (20,-60), (30,-40), (30,30), (10,30). Jitter is added after all points are built, so
            // offsets do not add up along the path.
            int n = r > 0 ? 1 : -1;
            Vector2 pt1 = new Vector2(pos.x, pos.y - 40);
            Vector2 pt2 = new Vector2(pt1.x + n * 20  , pt1.y - 20);
            Vector2 pt3 = new Vector2(pt2.x + n * 10 , pt2.y + 20);
            Vector2 pt4 = new Vector2(pt3.x, pt3.y + 70);
            Vector2 pt5 = new Vector2(pt4.x - n * 20 , pt4.y);
            _RandPos(ref pt1, 0, 40);
            _RandPos(ref pt2, 10, 10);
            _RandPos(ref pt3, 10, 10);
            _RandPos(ref pt4, 20, 40);
            _RandPos(ref pt5, 10, 20);
            return new Vector2[] { pt1, pt2, pt3, pt4, pt5 };
        }
        private void _RandPos(ref Vector2 pos, float x, float y) 
        {
            pos.x += Random.Range(-x, x);
            pos.y += Random.Range(-y, y);
        }
    }

}
