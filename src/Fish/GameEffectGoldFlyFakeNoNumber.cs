/*
 * Runs the same coin burst as the numbered gold-fly effect but without a label. Init lays out one
 * or two rows of coin copies around ptFrom, clamps the block inside the UI bounds, bounces each
 * coin, flies it to ptTo and schedules its own destruction. The gold field is not computed here,
 * so the "fake_gold" event carries whatever the caller set. Public fields must be filled before
 * Init.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    //挣钱横幅金币飞
    public class GameEffectGoldFlyFakeNoNumber : MonoBehaviour
    {
        const float COIN_SIZE = 56f;
        public GameObject coin;
        public Vector2 ptFrom;
        public Vector2 ptTo;
        public int fishType;
        public int fishValue;
        public int fishScore;
        public int seatId;
        public int gold;
        public int weaponId;
        public bool isRecovery;
        public bool isRoundGain;
        public float goldDelayTime = 1f;
        public float randomTime;
        /// <summary>
        /// Flight speed in UI units per second; 600 units take 2 s.
        /// </summary>
        private float speed = 300f;
        // Start is called before the first frame update
        void Start()
        {}

        public void Init()
        {
            int coinCount;
            int row;
            float startX;
            float startY;
            float startDelayTime;
            float maxTime = 0f;
            coinCount = GetGoldFlyCount(fishValue);
            row = coinCount > 5 ? Mathf.CeilToInt(coinCount * 0.5f) : coinCount;
            startX = ptFrom.x - COIN_SIZE * (row - 1) * 0.5f;
            startY = ptFrom.y + COIN_SIZE / (coinCount > 6 ? 2f : 1f);
            // Keeps the block's left edge at least one coin in from the left border and caps it so
            // a full row still fits before the right border; e.g. with halfUIWidth 960 and row 4,
            // startX stays within -904..736.
            startX = Mathf.Clamp(startX, COIN_SIZE - Position.halfUIWidth, Position.halfUIWidth - COIN_SIZE * row);
            // The lower bound keeps the block at least one coin above the bottom edge.
            startY = Mathf.Clamp(startY, COIN_SIZE - Position.halfUIHeight, Position.halfUIWidth + 168);
            if (!isRecovery)
            {
                // Non-recovery effects fly to the boss score panel instead of the caller's ptTo.
                ptTo = Position.GetBossScorePanelPositionUI();
            }
            for (int i = 0; i < coinCount; i++)
            {
                GameObject goCoin = Copy(i);
                int rowNow;
                float rowNum;
                float tX;
                float tY;
                float delay;
                goCoin.SetActive(false);
                rowNow = Mathf.FloorToInt((float)i / (float)row);
                rowNum = i % row;
                // Odd counts shift the second row half a coin right to centre it under the first.
                float coinX = coinCount % 2 == 0 || rowNow == 0 ? 0f : 28f;
                // Second-row coins start row/30 s later and pause that much less before flying.
                float moveTime = rowNow == 0 ? 0 : (float)row / 30f;
                tX = startX + rowNum * COIN_SIZE + coinX;
                tY = startY - rowNow * COIN_SIZE + 20;
                goCoin.transform.localPosition = new Vector3(tX, tY, 0);
                delay = (5f + rowNum * 2f) / 30f;
                startDelayTime = moveTime + delay;
                // Measured from ptFrom, not from the coin's slot, so all coins share one flight
                // time, which also sets maxTime.
                float distance = Vector2.Distance(ptFrom, ptTo) / speed;
                if (distance > maxTime)
                {
                    maxTime = distance;
                }
                goCoin.RunAction(GAction.Sequence(
                    GAction.DelayTime(startDelayTime),
                    GAction.Show(),
                    GAction.Sequence(
                        GAction.MoveTo(0.16666667f, new Vector2(tX, tY - 60)),
                        GAction.MoveTo(0.26666668f, new Vector2(tX, tY + 5)).Ease(EaseType.SineInOut),
                        GAction.MoveTo(0.26666668f, new Vector2(tX, tY - 40)).Ease(EaseType.SineInOut),
                        GAction.MoveTo(0.26666668f, new Vector2(tX, tY - 20)),
                        GAction.DelayTime(1 / 15f - moveTime),
                        GAction.MoveTo(distance, ptTo).Ease(EaseType.QuadIn),
                        GAction.CallFunc(() =>
                        {
                            // Only the local seat's coins play the arrival sound.
                            if (seatId == Game.seatId)
                            {
                                Audio.PlayEffect("gold_fly");
                            }
                        })
                    ),
                    GAction.CallFunc(() =>
                    {
                        goCoin.SetActive(false);
                    })
                ));
            }
            // Lifetime is the longest flight plus goldDelayTime plus 3.5 s, e.g. 2 + 1 + 3.5 = 6.5
            // s.
            Destroy(gameObject, 3.5f + maxTime + goldDelayTime);


            if (isRoundGain)
            {
                EventCenter.Trigger("fake_gold", this.gold);
            }
        }

        void RecycleGo()
        {
            ObjectPool.GetInstance().RecyclePrefab("goldflyFake_NoNumber", this.gameObject);

        }


        GameObject Copy(int index)
        {
            // Index 0 is the template itself; the others are clones placed first among siblings so
            // they render behind.
            GameObject coinCopy = coin;
            if (index > 0)
            {
                coinCopy = Instantiate(coin, transform);
                coinCopy.transform.SetSiblingIndex(0);
            }
            return coinCopy;
        }
        int GetGoldFlyCount(float fishValue)
        {
            // Strict thresholds: a value of 50 gives 6 coins, 51 gives 7.
            if (fishValue > 250) return 10;
            if (fishValue > 150) return 8;
            if (fishValue > 50) return 7;
            if (fishValue > 20) return 6;
            if (fishValue > 12) return 5;
            if (fishValue > 9) return 4;
            if (fishValue > 6) return 3;
            if (fishValue > 3) return 2;
            return 1;
        }
    }
}
