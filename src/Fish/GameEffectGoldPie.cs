/*
 * Scatters twenty coin copies in a fixed pattern around ptFrom, each jittered by up to 20 units
 * per axis. After runDelayTime they bounce in unison, then fly to ptTo at one shared speed, so
 * farther coins arrive later. Each coin removes itself on arrival, and the holder is destroyed
 * after the longest flight plus slack. Setup happens in Start, so the public fields must be set
 * before the first frame.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectGoldPie : MonoBehaviour
    {
        public GameObject coin;
        public Vector2 ptFrom;
        public Vector2 ptTo;
        public float runDelayTime = 1f;
        public float goldDelayTime;
        public int evtId; //之前有需要监听终点动画的需求 这是个废代码
        private void Start()
        {
            // Offsets relative to ptFrom, one per coin; the loops below assume exactly twenty
            // entries.
            Vector2[] coins = new Vector2[20]
            {
                new Vector2(-103,168),
                new Vector2(-2,184),
                new Vector2(103,146),
                new Vector2(-68,122),
                new Vector2(36,123),
                new Vector2(-149,69),
                new Vector2(-87,41),
                new Vector2(6,67),
                new Vector2(149,87),
                new Vector2(-166,-26),
                new Vector2(-105,-25),
                new Vector2(-39,-2),
                new Vector2(28,36),
                new Vector2(100,27),
                new Vector2(146,3),
                new Vector2(-122,-111),
                new Vector2(16,-60),
                new Vector2(125,-69),
                new Vector2(-29,-127),
                new Vector2(59,-142)
            };
            float maxTime;
            for (int i = 0; i < 20; i++) //随机乱序的金币位置 形成了一个圆形
            {
                coins[i] += ptFrom;
                // Jitter is rolled each time the effect starts, so every playback has a slightly
                // different layout.
                coins[i].x += Random.Range(-20f, 20f);
                coins[i].y += Random.Range(-20f, 20f);

            }
            maxTime = 0;
            for (int i = 0; i < 20; i++)
            {
                GameObject goCoin = Copy(i);
                goCoin.transform.localPosition =coins[i];
                // Flight time is the coin's own distance to ptTo at 800 units per second; 400
                // units take 0.5 s, and the longest one sets maxTime.
                float dis = Vector2.Distance(coins[i], ptTo) / 800;
                if (dis > maxTime)
                {
                    maxTime = dis;
                }
                goCoin.gameObject.SetActive(false);
                // The bounce phases take about 0.87 s after runDelayTime, then the eased flight
                // runs and RemoveSelf discards the coin on arrival.
                goCoin.RunAction(GAction.Sequence(
                    GAction.DelayTime(this.runDelayTime),
                    GAction.Show(),
                    GAction.MoveTo(0.16666667f, new Vector2(coins[i].x, coins[i].y - 60)),
                    GAction.MoveTo(0.26666668f, new Vector2(coins[i].x, coins[i].y + 5)).Ease(EaseType.SineInOut),
                    GAction.MoveTo(0.26666668f, new Vector2(coins[i].x, coins[i].y - 40)).Ease(EaseType.SineInOut),
                    GAction.MoveTo(0.16666667f, new Vector2(coins[i].x, coins[i].y - 20)),
                    GAction.MoveTo(dis, ptTo).Ease(EaseType.QuadIn),
                    GAction.RemoveSelf()
                ));
            }
            // e.g. a longest flight of 0.8 s with goldDelayTime 0 destroys the holder after 3.8 s.
            Destroy(gameObject, 3f + maxTime + goldDelayTime);
        }

        GameObject Copy(int index)
        {
            // Index 0 reuses the template coin; the rest are clones moved to the first sibling
            // slot.
            GameObject coinCopy = coin;
            if (index > 0)
            {
                coinCopy = Instantiate(coin, transform);
                coinCopy.transform.SetSiblingIndex(0);
            }
            return coinCopy;
        }
    }
}
