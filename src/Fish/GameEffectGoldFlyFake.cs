/*
 * Plays a coin-burst reward effect. Init turns the fish score and the seat's weapon multiple into
 * a gold amount, then lays out one or two centred rows of coin copies around ptFrom. Each coin
 * bounces in place before flying to ptTo and hiding. When gold is positive a number label pops up
 * above the coins, and a round gain is announced through the event center. The object destroys
 * itself after the longest flight plus fixed slack, and Start does nothing, so callers must set
 * the public fields and then call Init.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    //挣钱横幅金币飞
    public class GameEffectGoldFlyFake : MonoBehaviour
    {
        const float COIN_SIZE = 56f;
        public GameObject coin;
        public Text gold_text;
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
        // Start is called before the first frame update
        void Start()
        {}

        public void Init()
        {
            int coinCount;
            int row;
            int rowMax;
            float startX;
            float startY;
            float startDelayTime;
            float maxTime = 0f;
            InitGoldNumber();
            coinCount = GetGoldFlyCount(fishValue);
            // With more than five coins they split into two rows of ceil(count/2) slots; e.g. 7
            // coins give row 4 and rowMax 2, so slots 0-3 form the top row and 4-6 the bottom one.
            row = coinCount > 5 ? Mathf.CeilToInt(coinCount * 0.5f) : coinCount;
            rowMax = coinCount > 5 ? 2 : 1;
            // Centres the top row on ptFrom: for row 4, startX = ptFrom.x - 56*3*0.5 = ptFrom.x -
            // 84, so slot centres sit at -84, -28, 28 and 84 from ptFrom.x.
            startX = ptFrom.x - COIN_SIZE * (row - 1) * 0.5f;
            // Above six coins the block is lifted by half a coin instead of a whole one, so the 7
            // coin example starts at ptFrom.y + 28.
            startY = ptFrom.y + COIN_SIZE / (coinCount > 6 ? 2f : 1f);
            if (!isRecovery)
            {
                // Unless the effect is a recovery, the caller's ptTo is replaced by the boss score
                // panel position.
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
                // rowNow is the row index (0 or 1) and rowNum the slot within it; for i = 5 with
                // row 4 that is row 1, slot 1.
                rowNow = Mathf.FloorToInt((float)i / (float)row);
                rowNum = i % row;
                // With an odd count the shorter second row is shifted half a coin right to sit
                // centred under the top row; for 7 coins its three coins land at -56, 0 and 56
                // from ptFrom.x.
                float coinX = coinCount % 2 == 0 || rowNow == 0 ? 0f : 28f;
                // The second row starts row/30 s later (4/30 in the 7 coin example), and the same
                // amount is taken off the pause before the flight.
                float moveTime = rowNow == 0 ? 0 : (float)row / 30f;
                tX = startX + rowNum * COIN_SIZE + coinX;
                tY = startY - rowNow * COIN_SIZE + 20;
                goCoin.transform.localPosition = new Vector3(tX, tY, 0);
                // Within a row each slot starts 2/30 s after the previous one, from a base of 5/30
                // s; slot 1 of the second row in the example waits 4/30 + 7/30 = 11/30 s.
                delay = (5f + rowNum * 2f) / 30f;
                startDelayTime = moveTime + delay;
                // Flight time is measured from ptFrom rather than from the coin's own slot, at 600
                // units per second, so every coin flies for the same time; 1200 units give 2 s,
                // which also becomes maxTime.
                float nowMax = Vector2.Distance(ptFrom, ptTo) / 600f;
                if (nowMax > maxTime)
                {
                    maxTime = nowMax;
                }
                // Coins were hidden above; each waits its delay, appears, drops 60, bounces to 5
                // above its slot, falls to 40 below, settles at 20 below, pauses, then eases into
                // ptTo.
                goCoin.RunAction(GAction.Sequence(
                    GAction.DelayTime(startDelayTime),
                    GAction.Show(),
                    GAction.Sequence(
                        GAction.MoveTo(0.16666667f, new Vector2(tX, tY - 60)),
                        GAction.MoveTo(0.26666668f, new Vector2(tX, tY + 5)).Ease(EaseType.SineInOut),
                        GAction.MoveTo(0.26666668f, new Vector2(tX, tY - 40)).Ease(EaseType.SineInOut),
                        GAction.MoveTo(0.26666668f, new Vector2(tX, tY - 20)),
                        GAction.DelayTime(1 / 15f - moveTime),
                        GAction.MoveTo(nowMax, ptTo).Ease(EaseType.QuadIn),
                        GAction.CallFunc(() =>
                        {
                            // The fly sound plays only for the local player's seat, once per coin
                            // as it arrives.
                            if (seatId == Game.seatId)
                            {
                                Audio.PlayEffect("gold_fly");
                            }
                        })
                    ),
                    GAction.CallFunc(() =>
                    {
                        // Arrived coins are hidden rather than destroyed; they go away with this
                        // object.
                        goCoin.SetActive(false);
                    })
                ));
            }

            if (this.gold > 0)
            {
                // The label sits above ptFrom at half the block height over startY: 28 above
                // startY for one row, 56 for two.
                this.gold_text.transform.localPosition = new Vector2(ptFrom.x, startY + COIN_SIZE * rowMax * 0.5f);
                // Other seats get the grey font, except that non-recovery effects always use the
                // normal one.
                string fntName = seatId == Game.seatId ? "fnt_turntable" : "fnt_turntable_grey";
                if (!isRecovery)
                {
                    fntName = "fnt_turntable";
                }
                this.gold_text.font = Asset.LoadFnt(fntName, "fnt");
                this.gold_text.text = Utils.GetGainNumberString(this.gold);
                float multiple = 1;
                // Fish types above 1 get the larger pop with the label scale multiplied by 1.2;
                // the rest use the plain pop at scale 1.
                if (fishType > 1)
                {
                    multiple *= 1.2f;
                    GoldTextFlashHigh(multiple);
                }
                else
                {
                    multiple *= 1f;
                    GoldTextFlashLow(multiple);
                }
                if (!isRecovery)
                {
                    multiple *= 1.1f;
                }
                

            }
            // Lifetime covers the longest flight plus goldDelayTime and a fixed 3.5 s; e.g.
            // maxTime 2 with the default delay of 1 gives 6.5 s.
            Destroy(gameObject, 3.5f + maxTime + goldDelayTime);


            if (isRoundGain)
            {
                EventCenter.Trigger("fake_gold", this.gold);
            }
        }

        void RecycleGo()
        {
            ObjectPool.GetInstance().RecyclePrefab("goldflyFake", this.gameObject);

        }


        void InitGoldNumber()
        {
            // A missing player or weapon anywhere in the chain yields null, which becomes 1000;
            // e.g. fishScore 5 gives gold 5000 with no player, or 50 with a weapon multiple of 10.
            int? multiple = Game.players?.Get(seatId)?.curWeapon?.multiple;
            // 摄像机技能 现在用不到所以设置个默认值
            multiple = multiple == null ? 1000 : multiple.Value;
            gold = fishScore * multiple.Value;
        }
        void GoldTextFlashHigh(float multiple)
        {
            // Label starts hidden at zero scale, appears after 0.3 s, overshoots to 1.5 times the
            // multiple, settles at the multiple, holds a second, swells to 1.2 times and shrinks
            // away; with multiple 1.2 the peaks are 1.8, 1.2 and 1.44.
            gold_text.gameObject.SetActive(false);
            gold_text.gameObject.RunAction(
                GAction.Sequence(
                    GAction.ScaleTo(0f, 0f, 0f, 1),
                    GAction.DelayTime(0.3f),
                    GAction.Show(),
                    GAction.ScaleTo(0.16666667f, 1.5f * multiple, 1.5f * multiple, 1f).Ease(EaseType.QuadOut),
                    GAction.DelayTime(0.033333335f),
                    GAction.ScaleTo(0.1f, 1f * multiple, 1f * multiple, 1f),
                    GAction.DelayTime(1f),
                    GAction.ScaleTo(0.1f, 1.2f * multiple, 1.2f * multiple, 1),
                    GAction.ScaleTo(0.2f, 0f, 0f, 1)
                        )
                    );
        }
        void GoldTextFlashLow(float multiple)
        {
            // Same shape as the high pop without the 1.5 overshoot: it grows to the multiple over
            // 0.2 s, holds a second, swells to 1.2 times and vanishes.
            gold_text.gameObject.SetActive(false);
            gold_text.gameObject.RunAction(
                GAction.Sequence(
                     GAction.ScaleTo(0f, 0f, 0f, 1),
                     GAction.DelayTime(0.3f),
                     GAction.Show(),
                    GAction.ScaleTo(0.2f, 1f * multiple, 1f * multiple, 1f).Ease(EaseType.QuadOut),
                    GAction.DelayTime(1f),
                    GAction.ScaleTo(0.1f, 1.2f * multiple, 1.2f * multiple, 1),
                    GAction.ScaleTo(0.2f, 0f, 0f, 1))
                    );
        }

        GameObject Copy(int index)
        {
            // Index 0 reuses the template coin itself; later indices clone it under this object
            // and move the clone to the first sibling slot, so in UI order it draws behind
            // existing children.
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
            // Thresholds are strict, so a value of 250 gives 8 coins and 3 gives 1; a count of 9
            // is never produced.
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
