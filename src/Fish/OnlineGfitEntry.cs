/*
 * Dock entry for the online gift. Once a second it compares OnlineGiftModel.inst.RewardTS with
 * server time in seconds. When the reward time has passed it shows the red dot and get-info.
 * Otherwise it shows a mm:ss countdown, or, for the last reward, the wait info with no countdown.
 * Tapping opens the gift popup only when the model reports a reward, and the first unlock opens it
 * automatically.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class OnlineGfitEntry : MonoBehaviour
    {
        public Button ClickButton;
        public Image RedPointImg;
        public GameObject GetInfoObj;
        public GameObject WaitInfoObj;
        public Text Countdown;

        /// <summary>
        /// A repeating timer with 0 delay and a 1-second interval. Update feeds it deltaTime and
        /// refreshes whenever it fires.
        /// </summary>
        private readonly MotionFramework.Utility.Timer _timer = MotionFramework.Utility.Timer.CreatePepeatTimer(0f, 1f);

        void Start()
        {
            RedPointImg.enabled = false;
            ClickButton.onClick.AddListener(OnClickButton);
            RefreshCountdown();

            if (FreeGuideMgr.inst.RemoveAndCheckFirstUnlock("DockOnlineGift"))
            {
                UIPopup.Load("ui_online_gift", "online_gift");
            }
        }

        void Update()
        {
            if (_timer.Update(Time.deltaTime))
            {
                RefreshCountdown();
            }
        }

        void RefreshCountdown()
        {
            // Server time is in milliseconds and is reduced to whole seconds to match RewardTS. A
            // left_ts of exactly 0 still counts as waiting; the gift is ready only once the value
            // is negative.
            long now_ts = Utils.GetServerNowTime() / 1000;
            long left_ts = OnlineGiftModel.inst.RewardTS - now_ts;
            if (left_ts < 0)
            {
                RedPointImg.enabled = true;
                GetInfoObj.SetActive(true);
                WaitInfoObj.SetActive(false);
                Countdown.text = string.Empty;
            }
            else
            {
                RedPointImg.enabled = false;
                GetInfoObj.SetActive(false);
                if (OnlineGiftModel.inst.LastReward())
                {
                    WaitInfoObj.SetActive(true);
                    Countdown.text = string.Empty;
                }
                else
                {
                    WaitInfoObj.SetActive(false);
                    Countdown.text = FormatCountdown((int)left_ts);
                }
            }
        }

        string FormatCountdown(long seconds)
        {
            if (seconds < 0)
                return "00:00";

            // For example, 125 seconds gives 2 minutes and 5 seconds, shown as "02:05". Counts of
            // 100 minutes or more print extra digits.
            var mintues = seconds / 60;
            seconds -= (mintues * 60);
            return $"{mintues:D2}:{seconds:D2}";
        }

        void OnClickButton()
        {
            if (OnlineGiftModel.inst.HasReward())
            {
                UIPopup.Load("ui_online_gift", "online_gift");
            }
        }
    }
}
