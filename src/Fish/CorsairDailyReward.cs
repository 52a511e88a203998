/*
 * Shows progress toward a cumulative daily reward, read from the shared GameCorsairData singleton:
 * a fill bar, a used/total text, the reward icon, a countdown, and one of three status images.
 * Start fills everything once. While enabled, the panel refreshes progress on the notify event and
 * pops up a CorsairReward with data.rewardItems on the get event. Clicking get only sends a
 * network request; the panel changes when the server's get event arrives. Update runs the
 * countdown every frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// 累计充值物品
    /// </summary>
    public class CorsairDailyReward : MonoBehaviour
    {
        /// <summary>
        /// Holds the singleton itself, so every read below sees the current values.
        /// </summary>
        private GameCorsairData data = GameCorsairData.inst;

        public Image dailyRewardSlider;
        public Text dailyRewardtext;
        public Text totalCountText;
        public Image itemIcon;
        public Button button;
        public GameObject getRewardImage;
        public GameObject tomorrowImage;
        public GameObject goonChanllageImage;
        /// <summary>
        /// Seconds left, seeded from data in Start and counted down in SetSecondText.
        /// </summary>
        public float timer;
        public Text timerText;

        private void OnEnable()
        {
            // Listening in OnEnable and ignoring in OnDisable keeps the handlers from running
            // while the panel is inactive.
            EventCenter.Listen("corsair_notify_daily_reward", OnEventNotify);
            EventCenter.Listen("corsair_get_daily_reward", OnEventGet);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("corsair_notify_daily_reward", OnEventNotify);
            EventCenter.Ignore("corsair_get_daily_reward", OnEventGet);
        }

        void Start()
        {
            // The ratio is capped at 1 so the bar never overfills: 7 used of 5 gives 1.4, which
            // becomes 1. A zero total with positive use gives infinity, which the cap also turns
            // into 1.
            float slider = (float)data.dailyRewardDayUseCount / (float)data.dailyRewardTotalCount;
            if (slider > 1)
            {
                slider = 1;
            }
            dailyRewardSlider.fillAmount = slider;
            dailyRewardtext.text = data.dailyRewardDayUseCount + "/" + data.dailyRewardTotalCount;
            totalCountText.text = data.dailyRewardTotalCount.ToString();
            timer = data.dailyRewardLeftSeconds;
            itemIcon.sprite = GameCorsairData.inst.GetRewardIcon(data.dailyRewardItem);
            SetButton();
        }

        void OnEventNotify(object[] arr)
        {
            // Refreshes only the progress and the status images. The timer, total text and icon
            // keep the values Start gave them.
            float slider = (float)data.dailyRewardDayUseCount / (float)data.dailyRewardTotalCount;
            if (slider > 1)
            {
                slider = 1;
            }
            dailyRewardSlider.fillAmount = slider;
            dailyRewardtext.text = data.dailyRewardDayUseCount + "/" + data.dailyRewardTotalCount;
            SetButton();
        }

        void OnEventGet(object[] arr)
        {
            // Shows the reward items under this panel, then switches straight to the
            // already-claimed image set without reading alreadyGet.
            var corsair = Asset.LoadPrefab<CorsairReward>(transform, "ui_activity_corsair", "corsair_reward");
            corsair.InitItem(data.rewardItems);
            getRewardImage.SetActive(false);
            tomorrowImage.SetActive(true);
            goonChanllageImage.SetActive(false);
        }


        private void SetButton()
        {
            // Exactly one of the three images stays visible: already claimed shows tomorrow,
            // target reached shows get, and anything else shows keep going.
            if (data.alreadyGet)
            {
                getRewardImage.SetActive(false);
                tomorrowImage.SetActive(true);
                goonChanllageImage.SetActive(false);
            }
            else
            {
                if (data.dailyRewardDayUseCount >= data.dailyRewardTotalCount)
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

        }

        public void OnClickGet()
        {
            Audio.PlayEffect("window_show");
            // No local state changes here; the UI waits for the server's corsair_get_daily_reward
            // event.
            NetSender.CorsairGetDailyReward();
        }

        public void OnClickClose()
        {
            Audio.PlayEffect("window_hide");
            // Destroying the object also runs OnDisable, which removes both listeners.
            Destroy(gameObject);
        }

        private void SetSecondText()
        {
            // The countdown stops at zero and the text keeps its last value. The text is first
            // written by the first Update, not by Start.
            if (timer <= 0)
                return;
            timer -= Time.deltaTime;
            timerText.text = GetSecondTimeString((int)timer);
        }

        private string GetSecondTimeString(int timer)
        {
            // Example: 3725 seconds gives 5 seconds and 62 minutes, which splits into 1 hour and 2
            // minutes, so the result is "01:02:05". Hours are not wrapped at 24.
            int second = timer % 60;
            int minnit = timer / 60;
            int hour = minnit / 60;
            minnit = minnit % 60;
            return NumToStr(hour) + ":" + NumToStr(minnit) + ":" + NumToStr(second);
        }

        /// <summary>
        /// 转换时间为两位数的字符串
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private string NumToStr(int num)
        {
            // Pads values below ten with a leading zero so every field has two digits.
            if (num < 10)
                return "0" + num;
            return num.ToString();
        }

        private void Update()
        {
            SetSecondText();
        }
    }
}
