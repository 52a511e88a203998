/*
 * Shows the local player's lottery jackpot and how many qualifying fish they have caught toward a
 * draw. Gold from catch events of the player's own seat is added to the shared Lottery pool and
 * fish count. For fish type 3 this happens at once. For type 5 the value waits in bossChipDic
 * until "boss_end" for that fish. After each change, Init redraws the pool and progress and may
 * slide the panel in. curJackPot holds the pool value from just before the latest increase, so
 * Init can roll the displayed number upward from it.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Fish
{
    public class GameUILottery : MonoBehaviour
    {
        public Animator animator;
        public GameObject group_fish;
        public Slider sliderFish;
        public Text fishNum;

        public Text poolChip;

        public Text textLottery;

        public GameObject particle;

        /// <summary>
        /// True while the show animation is the last one played; OnBtnShowLottery uses it to decide
        /// whether a tap shows or hides.
        /// </summary>
        public bool isShow = false; //是否显示

        public bool isPlaying = false;

        /// <summary>
        /// Id of the last fish whose drops were counted, checked by both catch handlers so a
        /// repeated event for the same fish adds nothing.
        /// </summary>
        public int lastFishId = 0;

        /// <summary>
        /// Set to the old pool just before each increase; Init rolls from here, and once it is not
        /// below the pool the text is set directly.
        /// </summary>
        public long curJackPot = 0;

        private AnimatorStateInfo animatorStateInfo;

        private void Start()
        {
            // Bankrupt players with at least five counted fish get the panel opened without the
            // 3-second auto-hide.
            if (Benefit.isBankrupt && Lottery.inst.lotteryFishNum >= 5)
            {
                Init(true, false);
            }
            else
            {
                Init();
            }

            EventCenter.Listen("catch_success", OnEventCatchSuccess);
            EventCenter.Listen("catch_boss", OnEventCatchBossSuccess);
            EventCenter.Listen("lottery_result", OnEvtLotteryTask);
            EventCenter.Listen("bankrupt", OnEvtBankrupt);
            EventCenter.Listen("boss_end", OnEvtCatchBossEnd);
        }

        /// <summary>
        /// Pending boss rewards keyed by fish id, already divided by 9, waiting for that boss's
        /// "boss_end" event or for OnDestroy.
        /// </summary>
        private Dictionary<int, long> bossChipDic = new Dictionary<int, long>();

        /// <summary>
        /// Only bosses recorded by OnEventCatchBossSuccess count; a boss_end for any other id does
        /// nothing. The entry is removed after use, so a second boss_end for the same id adds
        /// nothing.
        /// </summary>
        void OnEvtCatchBossEnd(params object[] arr)
        {
            int fishId = (int)arr[0];
            if (bossChipDic.ContainsKey(fishId))
            {
                Lottery.inst.lotteryFishNum += 1;
                // Taken before the pool grows so Init animates from the old total to the new one.
                curJackPot = Lottery.inst.lotteryPool;
                Lottery.inst.lotteryPool += bossChipDic[fishId];
                if (Benefit.isBankrupt && Lottery.inst.lotteryFishNum >= 5)
                {
                    Init(true, false);
                }
                else
                {
                    Init(true);
                }
                bossChipDic.Remove(fishId);
            }
        }

        void OnEnable()
        {
            Init();
        }

        /// <summary>
        /// Unity runs OnEnable before Start, so on first activation this runs twice, first without
        /// showing the panel.
        /// </summary>
        void Init(bool isShowPanel = false, bool autoHide = true)
        {
            // When the pool has grown since curJackPot was taken, the text counts up over 10 steps
            // after 0.1 s; otherwise the text jumps straight to the pool value.
            if (curJackPot < Lottery.inst.lotteryPool)
            {
                RollNumber(0.1f, poolChip, curJackPot, Lottery.inst.lotteryPool, 10);
            }
            else
            {
                poolChip.text = Utils.MoneyFormat(Lottery.inst.lotteryPool, 6);
            }

            // Below the needed count a progress bar is shown, e.g. 3 fish with a need of 10 gives
            // slider 0.3 and text "3/10"; at or above it the bar is swapped for the lottery text
            // and particle effect.
            if (Lottery.inst.lotteryFishNum < Lottery.lotteryNeedFish)
            {
                textLottery.gameObject.SetActive(false);
                group_fish.gameObject.SetActive(true);
                sliderFish.value = Lottery.inst.lotteryFishNum * 1.0f / Lottery.lotteryNeedFish;

                fishNum.text = Lottery.inst.lotteryFishNum + "/" + Lottery.lotteryNeedFish;
                particle.SetActive(false);
            }
            else
            {
                group_fish.gameObject.SetActive(false);
                textLottery.gameObject.SetActive(true);
                particle.SetActive(true);
            }

            if (isShowPanel)
            {
                ShowPanel(autoHide);
            }
        }

        /// <summary>
        /// Any boss reward still waiting for its boss_end is moved into the pool and fish count
        /// before the listeners are removed.
        /// </summary>
        private void OnDestroy()
        {
            foreach (var dicItem in bossChipDic)
            {
                long chip = dicItem.Value;
                Lottery.inst.lotteryFishNum += 1;
                curJackPot = Lottery.inst.lotteryPool;
                Lottery.inst.lotteryPool += chip;
            }

            EventCenter.Ignore("catch_success", OnEventCatchSuccess);
            EventCenter.Ignore("catch_boss", OnEventCatchBossSuccess);
            EventCenter.Ignore("lottery_result", OnEvtLotteryTask);
            EventCenter.Ignore("bankrupt", OnEvtBankrupt);
            EventCenter.Ignore("boss_end", OnEvtCatchBossEnd);
        }

        void OnEvtBankrupt(params object[] arr)
        {
            int seatId = (int)arr[0];
            // Reacts only to the local seat's bankruptcy, and only opens the panel when at least
            // five fish are counted; the panel then stays open.
            if (seatId == Game.seatId && Lottery.inst.lotteryFishNum >= 5)
            {
                Init(true, false);
            }
        }

        void OnEvtLotteryTask(params object[] arr)
        {
            int rewardLevel = (int)arr[0];
            MsgLotteryTask.Reward rewardInfo = (MsgLotteryTask.Reward)arr[1];
            int userId = (int)arr[2];
            // Only the local user's own draw result clears the pool and fish count; results for
            // other users are ignored.
            if (userId == Me.userId)
            {
                Lottery.inst.lotteryPool = 0L;
                Lottery.inst.lotteryFishNum = 0;
                poolChip.text = "0";
                Init();
            }
        }

        /// <summary>
        /// Expected arguments: arr[0] drop kind, arr[1] seat, arr[3] fish id, arr[4] list of
        /// dropped items. Only kind 3 on the local seat for a fish of type 3 changes the lottery.
        /// </summary>
        void OnEventCatchSuccess(params object[] arr)
        {
            int exceptDrop = (int)arr[0];
            int seatId = (int)arr[1];
            int fishId = (int)arr[3];
            if (exceptDrop != 3) // 如果吃到金币
            {
                return;
            }
            List<MsgCommonItem> catchedDrops = (List<MsgCommonItem>)arr[4];

            if (seatId == Game.seatId)
            {
                FishView fishView = GameView.inst.GetFishByFishId(fishId);
                // The fish view may already be gone, and its resource id is needed to read the
                // fish type, so the event is dropped.
                if (fishView == null)
                {
                    return;
                }
                var fish = Config.GetFish(fishView.fishResId);

                Game.players.Get(seatId);

                int otherGold = 0;
                int scoreGold = 0;

                if (fish.fishType == 3)
                {
                    if (lastFishId == fishId)
                    {
                        return;
                    }
                    else
                    {
                        lastFishId = fishId;
                    }
                    //检测吃了吗

                    for (int i = 0, length = catchedDrops.Count; i < length; i++)
                    {
                        MsgCommonItem drop = catchedDrops[i];
                        // Item ids 3106 to 3109 each add a fixed gold amount per unit, e.g. two of
                        // item 3107 add 5,000,000.
                        if (drop.itemId >= 3106 && drop.itemId <= 3109)
                        {
                            switch (drop.itemId)
                            {
                                case 3106:
                                    otherGold += 1500000 * drop.itemCount;
                                    break;
                                case 3107:
                                    otherGold += 2500000 * drop.itemCount;
                                    break;
                                case 3108:
                                    otherGold += 5000000 * drop.itemCount;
                                    break;
                                case 3109:
                                    otherGold += 10000000 * drop.itemCount;
                                    break;
                            }
                        }
                        // Item id 1 sets the base gold from its count; if it appears more than
                        // once, the last entry wins.
                        if (drop.itemId == 1)
                        {
                            scoreGold = drop.itemCount;
                        }
                    }
                    scoreGold += otherGold;
                    Lottery.inst.lotteryFishNum += 1;
                    curJackPot = Lottery.inst.lotteryPool;
                    // One ninth of the total goes to the pool, using integer division: 900 gold
                    // adds 100, and 8 gold adds nothing.
                    Lottery.inst.lotteryPool += (scoreGold / 9);
                    if (Benefit.isBankrupt && Lottery.inst.lotteryFishNum >= 5)
                    {
                        Init(true, false);
                    }
                    else
                    {
                        Init(true);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same argument layout and filters as OnEventCatchSuccess, but for fish type
        /// 5. The reward is only stored here and reaches the pool on "boss_end" or in OnDestroy.
        /// </summary>
        void OnEventCatchBossSuccess(params object[] arr)
        {
            int exceptDrop = (int)arr[0];
            int seatId = (int)arr[1];
            int fishId = (int)arr[3];
            if (exceptDrop != 3) // 如果吃到金币
            {
                return;
            }
            List<MsgCommonItem> catchedDrops = (List<MsgCommonItem>)arr[4];

            if (seatId == Game.seatId)
            {
                FishView fishView = GameView.inst.GetFishByFishId(fishId);
                if (fishView == null)
                {
                    return;
                }
                var fish = Config.GetFish(fishView.fishResId);

                Game.players.Get(seatId);

                int otherGold = 0;
                int scoreGold = 0;

                if (fish.fishType == 5 ) //神话四王
                {
                    if (lastFishId == fishId)
                    {
                        return;
                    }
                    else
                    {
                        lastFishId = fishId;
                    }
                    //检测吃了吗

                    for (int i = 0, length = catchedDrops.Count; i < length; i++)
                    {
                        MsgCommonItem drop = catchedDrops[i];
                        if (drop.itemId >= 3106 && drop.itemId <= 3109)
                        {
                            switch (drop.itemId)
                            {
                                case 3106:
                                    otherGold += 1500000 * drop.itemCount;
                                    break;
                                case 3107:
                                    otherGold += 2500000 * drop.itemCount;
                                    break;
                                case 3108:
                                    otherGold += 5000000 * drop.itemCount;
                                    break;
                                case 3109:
                                    otherGold += 10000000 * drop.itemCount;
                                    break;
                            }
                        }

                        if (drop.itemId == 1)
                        {
                            scoreGold = drop.itemCount;
                        }
                    }
                    scoreGold += otherGold;
                    // Dictionary.Add, so the fish id must not already have a pending entry.
                    bossChipDic.Add(fishId, scoreGold / 9);
                }
            }
        }

        void ShowPanel(bool isAutoHide = true)
        {
            animator.Play("game_ui_lottery_show");
            isShow = true;

            if (isAutoHide)
            {
                // Cancelling first makes each new show restart the 3-second countdown instead of
                // queuing several hides.
                CancelInvoke("DelayForHide");
                Invoke("DelayForHide", 3);
            }
        }

        void DelayForHide()
        {
            isShow = false;
            animator.Play("game_ui_lottery_hide");
        }

        public void OnBtnLottery()
        {
            // Opens the lottery window under the object tagged "View".
            Asset.LoadPrefab(GameObject.FindGameObjectWithTag("View").transform, "ui_lottery", "lottery_window");
        }

        public void OnBtnShowLottery()
        {
            if (isShow)
            {
                isShow = false;
                animator.Play("game_ui_lottery_hide");
            }
            else
            {
                ShowPanel();
            }
        }

        /// <summary>
        /// Splits the change into "times" equal integer steps, and the last step lands exactly on
        /// dest. Example: from 100 to 1,105 over 10 steps gives delta 100 and shows 200, 300 …
        /// 1,000, then 1,105, so the remainder only shows in the final step. Each value is shown
        /// about 1/15 s apart after the initial delay.
        /// </summary>
        void RollNumber(float delay, Text fnt, long from, long dest, uint times)
        {
            long delta = (dest - from) / times;
            List<long> destList = new List<long>();
            for (int i = 0; i < times - 1; i++)
            {
                from += delta;
                destList.Add(from);
            }
            destList.Add(dest);
            int index = 0;
            fnt.gameObject.RunAction(
                GAction.Sequence(
                    GAction.DelayTime(delay),
                    GAction.Repeat(
                        GAction.Sequence(
                            GAction.DelayTime(0.06666667f),
                            GAction.CallFunc(() =>
                            {
                                // index is captured by the lambda and advances once per repeat,
                                // reading destList in order; the list has exactly "times" entries.
                                fnt.text = Utils.MoneyFormat(destList[index++], 6);
                            })),
                    times)));
        }
    }
}
