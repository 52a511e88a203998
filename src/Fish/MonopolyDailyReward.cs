/*
 * Shows the daily task window: progress toward the day's count, the reward item, a countdown, and
 * which of three button states applies. OnEnable subscribes and requests task data. Start and
 * OnEventNotify then refresh the same fields from MonopolyData. InitTaskTitle must run before
 * totalCountText is written, because it is the only place that field is assigned. Claiming sends
 * monopoly_task_get, and the get event shows the reward popup and switches to the tomorrow state.
 */
using System.Collections.Generic;
using Fish;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class MonopolyDailyReward : MonoBehaviour
    {
        public Image dailyRewardSlider;
        public Text dailyRewardtext;
        /// <summary>
        /// Not set in the inspector; it is taken from the title prefab each time InitTaskTitle
        /// loads one.
        /// </summary>
        private Text totalCountText;
        public Image itemIcon;
        public Text itemText;
        public Button button;
        public GameObject getRewardImage;
        public GameObject tomorrowImage;
        public GameObject goonChanllageImage;
        /// <summary>
        /// Seconds left, copied from MonopolyData on each refresh and counted down in Update.
        /// </summary>
        public float timer;
        public Text timerText;

        public Transform taskTitleRoot;
        
        public GameObject infoGo;
        public GameObject infoCloseBtn;
        public Text info_title_text;
        public Text info_content_text;

        private void OnEnable()
        {
            EventCenter.Listen("monopoly_notify_daily_reward", OnEventNotify);
            EventCenter.Listen("monopoly_get_daily_reward", OnEventGet);
            NetSender.SendFishMsg("game", "monopoly_task_notify");
        }

        private void OnDisable()
        {
            EventCenter.Ignore("monopoly_notify_daily_reward", OnEventNotify);
            EventCenter.Ignore("monopoly_get_daily_reward", OnEventGet);
        }

        private void Start()
        {
            var proportion = (float) MonopolyData.dailyRewardDayUseCount /
                             (float) MonopolyData.dailyRewardTotalCount;
            // Progress is capped at a full bar, e.g. 7 of 5 gives 1.4 and fills to 1, while the
            // text still shows 7/5.
            if (proportion > 1)
            {
                proportion = 1;
            }

            dailyRewardSlider.fillAmount = proportion;
            dailyRewardtext.text = MonopolyData.dailyRewardDayUseCount + "/" + MonopolyData.dailyRewardTotalCount;

            InitTaskTitle();
            totalCountText.text = MonopolyData.dailyRewardTotalCount.ToString();
            timer = MonopolyData.dailyRewardLeftSeconds;
            MonopolyReward.GetRewardIcon(MonopolyData.dailyRewardItem, itemIcon, itemText);
            SetButton();
        }

        void OnEventNotify(params object[] arr)
        {
            // Same refresh as Start, run again whenever new task data arrives.
            var proportion = (float) MonopolyData.dailyRewardDayUseCount /
                             (float) MonopolyData.dailyRewardTotalCount;
            if (proportion > 1)
            {
                proportion = 1;
            }

            dailyRewardSlider.fillAmount = proportion;
            dailyRewardtext.text = MonopolyData.dailyRewardDayUseCount + "/" + MonopolyData.dailyRewardTotalCount;

            InitTaskTitle();
            totalCountText.text = MonopolyData.dailyRewardTotalCount.ToString();
            timer = MonopolyData.dailyRewardLeftSeconds;
            MonopolyReward.GetRewardIcon(MonopolyData.dailyRewardItem, itemIcon, itemText);
            SetButton();
        }

        void InitTaskTitle()
        {
            // The title prefab is chosen by task id, e.g. id 3 loads "daily_task_title_3", and its
            // first Text shows the total count.
            var path = "daily_task_title_" + MonopolyData.dailyTaskId;
            var go = Asset.LoadPrefab(taskTitleRoot, "ui_monopoly", path);
            totalCountText = go.GetComponentInChildren<Text>();
        }

        void OnEventGet(params object[] arr)
        {
            var rewardGo = Asset.LoadPrefab<MonopolyReward>(this.transform, "ui_monopoly", "monopoly_reward");
            List<MonoPolyRewardItem> rewards = new List<MonoPolyRewardItem>();
            rewards.Add(MonopolyData.dailyRewardItem);
            rewardGo.InitRewardPanel(rewards);
            rewardGo.GetComponentInChildren<Button>().onClick.AddListener(delegate
            {
                Destroy(rewardGo.gameObject);
                Monopoly.CheckRewardGangZhu(rewards);
            });
            // Matches the state SetButton shows once the reward has been taken.
            getRewardImage.SetActive(false);
            tomorrowImage.SetActive(true);
            goonChanllageImage.SetActive(false);
        }


        void SetButton()
        {
            // Exactly one of the three images is shown: already claimed means come back tomorrow,
            // a reached count means claim, and otherwise keep playing.
            if (MonopolyData.alreadyGet)
            {
                getRewardImage.SetActive(false);
                tomorrowImage.SetActive(true);
                goonChanllageImage.SetActive(false);
                return;
            }

            if (MonopolyData.dailyRewardDayUseCount >= MonopolyData.dailyRewardTotalCount)
            {
                getRewardImage.SetActive(true);
                tomorrowImage.SetActive(false);
                goonChanllageImage.SetActive(false);
            }
            else
            {
                getRewardImage.SetActive(false);
                tomorrowImage.SetActive(false);
                goonChanllageImage.SetActive(true);
            }
        }

        public void OnBtnItemInfo()
        {
            // The panel opens before the lookup, so an unknown item id leaves it open with its
            // previous texts.
            infoGo.SetActive(true);
            infoCloseBtn.SetActive(true);
            var data = Config.GetItem(MonopolyData.dailyRewardItem.itemId);
            if (data == null)
                return;
            info_title_text.text = Config.Str(Config.GetItem(MonopolyData.dailyRewardItem.itemId).itemName);
            info_content_text.text = Config.Str(Config.GetItem(MonopolyData.dailyRewardItem.itemId).itemDesc);
        }

        public void OnBtnItemInfoClose()
        {
            infoGo.SetActive(false);
            infoCloseBtn.SetActive(false);
        }

        public void OnClickGet()
        {
            Audio.PlayEffect("window_show");
            NetSender.SendFishMsg("game", "monopoly_task_get");
        }

        public void OnClickClose()
        {
            // While the task is exactly complete and unclaimed, closing claims the reward instead,
            // and the window stays open.
            if (MonopolyData.dailyRewardDayUseCount == MonopolyData.dailyRewardTotalCount &&
                !MonopolyData.alreadyGet)
            {
                OnClickGet();
                return;
            }

            Audio.PlayEffect("window_hide");
            Destroy(this.gameObject);
        }

        void SetSecondText()
        {
            // At zero the countdown stops and the last text stays.
            if (timer <= 0)
            {
                return;
            }

            timer -= Time.deltaTime;
            timerText.text = GetSecondTimeString((int) timer);
        }

        string GetSecondTimeString(int timer)
        {
            // E.g. 3725 seconds: s = 5, m = 62, h = 1, then m = 2, giving "01:02:05".
            int s = (timer % 60);
            int m = (timer / 60);
            int h = m / 60;
            m = m % 60;

            var ret = NumToStr(h) + ":" + NumToStr(m) + ":" + NumToStr(s);
            return ret;
        }

        string NumToStr(int num)
        {
            // Pads single digits to two; larger values, such as 100 hours, print in full.
            if (num < 10)
            {
                return "0" + num;
            }
            else
            {
                return num.ToString();
            }
        }

        void Update()
        {
            SetSecondText();
        }

        
    }
}
