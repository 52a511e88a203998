/*
 * Hides its object at start, then after 0.1 seconds shows it only when the GoldenPig singleton
 * allows the pool display and the pool at roomIdx parses to a nonzero value, starting the roller
 * there.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GoldenPigPool : MonoBehaviour
    {
        public UIRollPool textPool;

        public int roomIdx;
        void Start()
        {
            gameObject.SetActive(false);
            Invoke("DelayForShowPool", 0.1f);
        }


        private void DelayForShowPool()
        {
            if (GoldenPig.inst.isShowLotteryPool && GoldenPig.inst.coLotteryPool != null)
            {
                // The Count check keeps roomIdx inside the list; a pool of zero keeps the object
                // hidden.
                if (roomIdx < GoldenPig.inst.coLotteryPool.Count && long.Parse(GoldenPig.inst.coLotteryPool[roomIdx]) != 0)
                {
                    gameObject.SetActive(true);
                    textPool.Init(long.Parse(GoldenPig.inst.coLotteryPool[roomIdx]));
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
