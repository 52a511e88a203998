/*
 * Acts as the in-game title bar for the newbie reward task. On start it derives the shots still
 * needed from the chips still needed and the current weapon's multiple. It then starts a countdown
 * that writes the remaining seconds back to NewbieReward.inst.leftTime and draws one of four
 * states from the shared NewbieReward data. It redraws on newbie_reward_change and opens the full
 * reward window on tap. It destroys itself when the countdown runs out or when a close-title event
 * names this prefab.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class NewbieRewardTitle : GameTaskBaseTitle
    {
        public TextMeshProUGUI nextRoom;

        public Image proBg;
        public TextMeshProUGUI needFireTip;
        public TextMeshProUGUI textNeedFire;
        public Image pro;

        public Image lightImg;
        public Image completeImg;
        /// <summary>
        /// 点击抽话费
        /// </summary>
        public TextMeshProUGUI tapToLottery;

        public Animator ani;
        public Image lightDot;

        public Animation animate;

        private long localEndTime;
        private long localLeftTime;
        public Image rewardImg;
        public Image titleImg;

        void Start()
        {
            PlayerInfo my = Game.players.Get(Game.seatId);
            // Needs a player at Game.seatId with a current weapon; the ceiling rounds a partial
            // shot up to a whole one.
            NewbieReward.inst.needFireNum = System.Math.Ceiling(NewbieReward.inst.needCostChip / my.curWeapon.multiple);

            localEndTime = Utils.Tick + NewbieReward.inst.leftTime * 1000;
            InvokeRepeating("CountDown", 1, 1);

            if (NewbieReward.rewardType == 1) {
                if (Global.platform == "ios") {
                    rewardImg.sprite = Asset.LoadSprite(NewbieReward.inst.GetAtlasPlatform(), "newbie_reward_icon1");
                } else {
                    rewardImg.sprite = Asset.LoadSprite(NewbieReward.inst.GetAtlasPlatform(), "newbie_reward_icon");
                }
            } else if (NewbieReward.rewardType == 2) {
                if (Global.platform == "ios") {
                    rewardImg.sprite = Asset.LoadSprite(NewbieReward.inst.GetAtlasPlatform(), "newbie_reward_icon1");
                } else {
                    rewardImg.sprite = Asset.LoadSprite(NewbieReward.inst.GetAtlasPlatform(), "newbie_reward_icon");
                }
            } else if (NewbieReward.rewardType == 3) {
                if (Global.platform != "ios") {
                    titleImg.sprite = Asset.LoadSprite("atlas_newbie_reward", "newbie_reward_text1");
                    titleImg.SetNativeSize();
                }
            }

            InitView();
        }

        /// <summary>
        /// Compared against the first argument of a close-title event.
        /// </summary>
        string thisPrefabName = "newbie_reward_title";
        private void OnEnable()
        {
            ListenEvent();
            EventCenter.Listen("newbie_reward_change", OnEvtNewbieDataChange);
            EventCenter.Listen("game_pig_ready", OnEvtGoldenPigStart);
        }
        private void OnDisable()
        {
            IgnoreEvent();
            EventCenter.Ignore("newbie_reward_change", OnEvtNewbieDataChange);
            EventCenter.Ignore("game_pig_ready", OnEvtGoldenPigStart);
        }

        /// <summary>
        /// localLeftTime starts at 0, so the first tick always recomputes it. The title is removed
        /// on the first tick after the recomputed value is negative. It updates no label itself;
        /// the reward window reads the leftTime written here.
        /// </summary>
        private void CountDown()
        {
            if (localLeftTime >= 0)
            {
                localLeftTime = (localEndTime - Utils.Tick) / 1000;
                NewbieReward.inst.leftTime = localLeftTime;
            }
            else
            {
                NewbieReward.isShowNewbieTask = false;
                CancelInvoke("CountDown");
                Destroy(gameObject);
            }
        }

        public void OnBtnPanel()
        {
            Asset.LoadPrefab(UI.view, NewbieReward.inst.GetPrefabPlatform(), "newbie_reward_view");
        }

        private void OnEvtNewbieDataChange(params object[] arr)
        {
            InitView();
        }

        private void OnEventRmatchStart(params object[] arr)
        {
            Destroy(gameObject, 1);
        }
        private void OnEvtGoldenPigStart(params object[] arr)
        {
        }
        /// <summary>
        /// Events with no arguments are ignored; otherwise the title closes only when the first
        /// argument equals thisPrefabName.
        /// </summary>
        private void OnEventCloseTitle(params object[] arr)
        {
            if (arr.Length == 0)
            {
                return;
            }

            string name = (string)arr[0];
            if (name == thisPrefabName)
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Nothing is drawn until costChipCongfig is loaded. The states, in priority order, are:
        /// draws used up, shown as a complete mark with a fixed message; no draws left in this
        /// room, shown as a complete mark whose text is set only on iOS; ready to draw, shown as a
        /// full bar with the tap prompt; still shooting, shown as a partial bar.
        /// </summary>
        private void InitView()
        {
            if (NewbieReward.inst.costChipCongfig == null)
            {
                return;
            }

            if (NewbieReward.inst.isLotteryFinish)
            {
                ani.SetBool("isShow", false);
                nextRoom.gameObject.SetActive(true);
                proBg.gameObject.SetActive(false);

                completeImg.gameObject.SetActive(true);
                lightImg.gameObject.SetActive(false);
                rewardImg.gameObject.SetActive(false);
                lightDot.gameObject.SetActive(false);

                nextRoom.text = "抽奖次数已用尽";
            }
            else if (NewbieReward.inst.leftLotteryCount <= 0)
            {
                ani.SetBool("isShow", false);
                if (Global.platform == "ios") 
                {
                    nextRoom.text = "下个房间可抽取更多话费";
                }
                nextRoom.gameObject.SetActive(true);
                proBg.gameObject.SetActive(false);

                completeImg.gameObject.SetActive(true);
                lightImg.gameObject.SetActive(false);
                rewardImg.gameObject.SetActive(false);
                lightDot.gameObject.SetActive(false);
            }
            else
            {
                nextRoom.gameObject.SetActive(false);
                proBg.gameObject.SetActive(true);

                if (NewbieReward.inst.needCostChip <= 0)
                {
                    ani.SetBool("isShow", true);
                    needFireTip.gameObject.SetActive(false);
                    textNeedFire.gameObject.SetActive(false);
                    tapToLottery.gameObject.SetActive(true);
                    if (Global.platform == "ios")
                    {
                        tapToLottery.text = "点击抽取话费";
                    }

                    rewardImg.gameObject.SetActive(true);
                    lightImg.gameObject.SetActive(true);

                    completeImg.gameObject.SetActive(false);
                    lightDot.gameObject.SetActive(false);

                    pro.fillAmount = 1;
                }
                else
                {
                    ani.SetBool("isShow", false);
                    needFireTip.gameObject.SetActive(true);
                    textNeedFire.gameObject.SetActive(true);

                    completeImg.gameObject.SetActive(false);

                    textNeedFire.text = NewbieReward.inst.needFireNum + "";
                    tapToLottery.gameObject.SetActive(false);

                    rewardImg.gameObject.SetActive(true);
                    lightImg.gameObject.SetActive(false);

                    // Fill is chips spent divided by the cost configured for the current
                    // lotteryNum, which must be a valid index. The dot rides the 154-unit bar, so
                    // a fill of 0.5 puts it at x 77.
                    pro.fillAmount = (float)(NewbieReward.inst.costChip / NewbieReward.inst.costChipCongfig[NewbieReward.inst.lotteryNum]);

                    lightDot.gameObject.SetActive(true);
                    lightDot.transform.localPosition = new Vector3(154 * pro.fillAmount, 3f, 0);
                    animate.Play("newbie_reward_light");
                }
            }
        }


    }
}
