/*
 * Renders the shared NewbieReward state as the newbie reward window: amounts, remaining draws, the
 * button label and a countdown. It redraws on newbie_reward_change and closes itself when the
 * countdown runs out. The main button either enters a room, closes the window or sends a draw
 * request. The result arrives as newbie_reward_lottery, which starts a highlight that steps round
 * five cards with per-step durations taken from a table. The highlight stops on the card that
 * matches the reward, and then the result popup is loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using System.Text;
using UnityEngine.UI;
using System;


namespace Fish
{
    public class NewbieRewardMain : WindowBase
    {
        public TextMeshProUGUI endTime;
        public TextMeshProUGUI textReward;
        public Text textLeftCount;
        public TextMeshProUGUI[] textRewards;

        /// <summary>
        /// End time in Utils.Tick milliseconds, rebuilt from NewbieReward.inst.leftTime (in
        /// seconds) on every RestData.
        /// </summary>
        private long localEndTime;
        private long localLeftTime;

        public UnityEngine.UI.Image[] lights;
        public UnityEngine.UI.Image[] cards;
        public Text textBtn;
        public GameObject obj1;
        public UnityEngine.UI.Image titleImg;
        public UnityEngine.UI.Image rewardImg;
        /// <summary>
        /// Index into the lists duration table; it advances once per highlight step and is reset to
        /// 0 when a spin ends.
        /// </summary>
        private int delayTime;
        public Button btn;

        private void OnEnable()
        {
            EventCenter.Listen("newbie_reward_change", OnEvtNewbieDataChange);
            EventCenter.Listen("newbie_reward_lottery", OnEvtLotteryEnd);
        }
        private void OnDisable()
        {
            EventCenter.Ignore("newbie_reward_change", OnEvtNewbieDataChange);
            EventCenter.Ignore("newbie_reward_lottery", OnEvtLotteryEnd);
            // Checked on every disable, so each close of the window fires the event again while
            // the task is finished but needCostChip is still above 0.
            if (NewbieTaskModel.inst.taskInfo.isFinish && NewbieReward.inst.needCostChip > 0)
            {
                EventCenter.Trigger("EVT_TASK_TITLE_FINISH", "ui_game", "newbie_task_title");
            }
        }
        private void OnEvtNewbieDataChange(params object[] arr)
        {
            RestData();
        }

        void Start()
        {
            // Types 1 and 2 load the same two sprites. Type 3 swaps only the title, and only off
            // iOS. Any other type keeps the prefab's sprites.
            if (NewbieReward.rewardType == 1) {
                titleImg.sprite = Asset.LoadSprite(NewbieReward.inst.GetAtlasPlatform(), "newbie_reward_title");
                rewardImg.sprite = Asset.LoadSprite(NewbieReward.inst.GetAtlasPlatform(), "newbie_reward_icon1");
            } else if (NewbieReward.rewardType == 2) {
                titleImg.sprite = Asset.LoadSprite(NewbieReward.inst.GetAtlasPlatform(), "newbie_reward_title");
                rewardImg.sprite = Asset.LoadSprite(NewbieReward.inst.GetAtlasPlatform(), "newbie_reward_icon1");
            } else if (NewbieReward.rewardType == 3) {
                if (Global.platform != "ios") {
                    titleImg.sprite = Asset.LoadSprite("atlas_newbie_reward", "newbie_reward_title1");
                    titleImg.SetNativeSize();
                }
            }

            RestData();
            // The first tick runs one second after Start, then once a second until CountDown
            // cancels it.
            InvokeRepeating("CountDown", 1, 1);
        }

        public void OnBtnRule()
        {
            Asset.LoadPrefab(transform, NewbieReward.inst.GetPrefabPlatform(), "newbie_rule");
        }

        /// <summary>
        /// Called from Start and on each newbie_reward_change. The reward labels read rewardConfig
        /// by position, so textRewards must not be longer than rewardConfig. With no draws left,
        /// the button names a room chosen by roomId. Otherwise it offers a draw once needFireNum
        /// reaches 0, or shows how many shots are still needed.
        /// </summary>
        private void RestData()
        {
            if (NewbieReward.inst.isLotteryFinish)
            {
                btn.gameObject.SetActive(false);
            }

            textReward.text = NewbieReward.rewardNum + "元";
            localEndTime = Utils.Tick + NewbieReward.inst.leftTime * 1000;
            SetLeftTime(NewbieReward.inst.leftTime, false);

            for (int i = 0; i < textRewards.Length; i++)
            {
                textRewards[i].text = NewbieReward.inst.rewardConfig[i] + "元";
            }
            if (NewbieReward.inst.leftLotteryCount <= 0)
            {
                textLeftCount.text = "0";
                switch (NewbieReward.inst.roomId)
                {
                    case "28001":
                        textBtn.text = "前往冰寒禁域";
                        break;
                    case "28002":
                        textBtn.text = "前往深海迷城";
                        break;
                    case "28003":
                        textBtn.text = "前往龙宫寻宝";
                        break;
                    case "28010":
                        textBtn.text = "前往龙宫寻宝";
                        break;
                    default:
                        textBtn.text = "前往龙宫寻宝";
                        break;
                }
            }
            else
            {
                textLeftCount.text = string.Format("{0}", NewbieReward.inst.leftLotteryCount);
                if (NewbieReward.inst.needFireNum <= 0)
                {
                    textBtn.text = "抽取话费红包";
                }
                else
                {
                    textBtn.text = "还需" + NewbieReward.inst.needFireNum + "发";
                }
            }

        }

        /// <summary>
        /// Formats seconds as hours, minutes and seconds, but any value above one day shows whole
        /// days only. For example, 90061 shows "1天", 3661 gives "01时01分01秒", and 125 takes the
        /// hour-0 branch and gives "02分05秒". Exactly 86400 is not above a day, so it wraps to
        /// "00分00秒".
        /// </summary>
        private void SetLeftTime(long seconds, bool showHourForever)
        {
            StringBuilder sb = new StringBuilder();
            int hour;
            int day = 0;
            if (seconds > 86400)
            {
                day = (int)((seconds) / 86400);
            }

            seconds = (int)(seconds % 86400);

            int sec = (int)(seconds % 60);
            string str_sec = sec < 10 ? "0" + sec : sec + "";

            hour = (int)(seconds / 3600);
            int min;
            if (hour == 0)
            {
                if (showHourForever)
                {
                    sb.Append("00:");
                }
                min = (int)(seconds / 60);
            }
            else
            {
                sb.Append(hour < 10 ? "0" + hour : hour + "");
                sb.Append("时");
                min = (int)((seconds / 60) % 60);
            }

            sb.Append(min < 10 ? "0" + min : min + "");
            sb.Append("分");

            sb.Append(str_sec);
            sb.Append("秒");
            if (day > 0)
            {
                endTime.text = day + "天";
                return;
            }
            endTime.text = sb.ToString();
        }

        /// <summary>
        /// Remaining time is recomputed from the end time rather than decremented. Once it is under
        /// one second, the window marks the task hidden, stops ticking and destroys itself.
        /// </summary>
        private void CountDown()
        {
            localLeftTime = (localEndTime - Utils.Tick) / 1000;
            if (localLeftTime >= 1)
            {
                NewbieReward.inst.leftTime = localLeftTime;
                SetLeftTime(localLeftTime, false);
            }
            else
            {
                NewbieReward.isShowNewbieTask = false;
                endTime.text = "0秒";
                CancelInvoke("CountDown");
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// 前往抽取
        /// </summary>
        public void OnBtnLottery()
        {
            // With no draws left, the button steps along the room chain 28001, 28002, 28003,
            // 28005. In 28005 it only closes the window, and any other room id enters 28001.
            if (NewbieReward.inst.leftLotteryCount <= 0)//前往
            {
                switch (NewbieReward.inst.roomId)
                {
                    case "28001":
                        Logic.EnterRoom(28002);
                        break;
                    case "28002":
                        Logic.EnterRoom(28003);
                        break;
                    case "28003":
                        Logic.EnterRoom(28005);
                        break;
                    case "28005":
                        Destroy(gameObject);
                        break;
                    default:
                        Logic.EnterRoom(28001);
                        break;
                }
            }
            else
            {
                if (NewbieReward.inst.needFireNum <= 0)//抽取话费
                {
                    NetSender.NewbieRewardLottery();
                }
                else//关闭
                {
                    Destroy(gameObject);
                }
            }
        }
        public void OnBtnHuanqu()
        {
            NetSender.NewbieRewardHuanqu();
        }
        /// <summary>
        /// arr[0] must be a boxed float, because the unboxing cast throws for any other type.
        /// IndexOf returns -1 when the amount is not in rewardConfig, and the clamp then makes the
        /// spin stop on card 0. obj1 stays hidden until LotteryEnd finishes.
        /// </summary>
        private void OnEvtLotteryEnd(params object[] arr)
        {
            float rwd = (float)arr[0];
            rwdNum = rwd;
            lastIndex = NewbieReward.inst.rewardConfig.IndexOf(rwd);
            lastIndex = Math.Max(lastIndex, 0);

            isLottery = true;

            obj1.gameObject.SetActive(false);
            GoLottery();
        }
        static float commonT = 0.1f;
        public float rwdNum;
        /// <summary>
        /// Per-step durations in seconds. They start at 0.2, shrink to 0.11 through the middle
        /// steps, then grow to 0.35, so the highlight speeds up and then slows. Steps past the end
        /// get 0 from GetRockInterval.
        /// </summary>
        private static List<float> lists = new List<float>() {
        commonT+0.1f,
        commonT+0.09f,
        commonT+0.07f,
        commonT+0.04f,

        commonT + 0.02f,
        commonT+0.02f,
        commonT + 0.01f,
        commonT + 0.01f,
        commonT + 0.01f,
         commonT + 0.01f,
        commonT + 0.01f,
        commonT + 0.01f,
        commonT + 0.01f,
        commonT + 0.01f,
         commonT + 0.01f,
        commonT + 0.01f,
        commonT + 0.01f,
        commonT + 0.01f,
         commonT + 0.01f,
        commonT + 0.01f,
         commonT + 0.05f,
         commonT + 0.07f,
         commonT + 0.1f,
         commonT + 0.14f,
        commonT + 0.19f,
        commonT + 0.25f,
        commonT + 0.25f,
        commonT + 0.25f,
        commonT + 0.25f,

    };

        public int curPos;
        public int stage;
        public int lastIndex;
        public bool isLottery;
        /// <summary>
        /// Each step moves curPos round five cards and counts a stage each time it wraps, so cards
        /// and lights need at least five entries. Starting from curPos 0 and stage 0, stage reaches
        /// 3 on the 15th step. With lastIndex 2 the spin therefore stops on the 17th step.
        /// </summary>
        private void GoLottery()
        {
            curPos++;
            if (curPos >= 5)
            {
                curPos = 0;
                stage++;
            }
            float duration = GetRockInterval(delayTime++);

            var card = cards[curPos].gameObject;

            var light = lights[curPos].gameObject;
            if (light != null)
            {
                var hideAction = GAction.FadeTo(0.4f, 0);
                var lightAction = GAction.Spawn(GAction.CallFunc(delegate
                {
                    card.RunAction(GAction.Sequence(GAction.ScaleTo(duration, 1.1f, 1.1f, 1), GAction.ScaleTo(duration, 1, 1, 1)));
                }), GAction.FadeTo(duration, 1f));
                // UpdateLottery runs as the current light starts fading out, so the next step
                // begins while the previous light is still dimming.
                var delayAction = GAction.Sequence(GAction.CallFunc(UpdateLottery)).Ease(EaseType.SineIn);

                var allsameAction = GAction.Spawn(hideAction, delayAction);

                var allsameAction2 = GAction.CallFunc(() => {
                    Audio.PlayEffect("newcomer_telcharge_flash");
                });
                var action = GAction.Sequence(lightAction, allsameAction2, allsameAction);

                light.RunAction(action);
            }
        }

        private float GetRockInterval(int dt)
        {
            if (dt < lists.Count)
            {
                return lists[dt];
            }
            return 0;
        }

        private void UpdateLottery()
        {
            // The spin stops only after three full rounds and when the highlight is on the result
            // card; otherwise another step is scheduled.
            if (stage >= 3 && curPos == lastIndex)
            {
                LotteryEnd();
            }
            else
            {
                GoLottery();
            }
        }

        /// <summary>
        /// stage is reset here but curPos is not, so the next spin starts stepping from the card
        /// this one stopped on. The result card pulses three times and waits 0.5 s. Then the spin
        /// state is cleared and the result popup is loaded.
        /// </summary>
        private void LotteryEnd()
        {
            Audio.PlayEffect("lucky_strike_get");
            stage = 0;

             var lightObj = cards[lastIndex];

            lightObj.gameObject.StopAllActions();
            lightObj.gameObject.RunAction(GAction.Sequence(
                GAction.Repeat(GAction.Sequence(
                    GAction.ScaleTo(0.12f, 1.15f, 1.15f, 1),
                    GAction.ScaleTo(0.12f, 0.8f, 0.8f, 1),
                    GAction.ScaleTo(0.12f, 1f, 1f, 1)),
                3),
                GAction.DelayTime(0.5f),

                GAction.CallFunc(delegate {
                    isLottery = false;
                    delayTime = 0;
                    obj1.gameObject.SetActive(true);
                    Asset.LoadPrefab<NewbieRewardPoP>(UI.view, NewbieReward.inst.GetPrefabPlatform(), "newbie_reward_pop2");
                })


                ));
        }
    }
}
