/*
 * Counts down to the timed coin reward. Each "free_coin_info" event reloads the seconds and the
 * gain. At zero the claim button is shown; otherwise the counter is shown and Update ticks the
 * seconds down. A reward event of type 1 refreshes the info and opens the reward popup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
    public class FreeCoinMoney : MonoBehaviour {
        public GameObject btnGo;
        public GameObject counterGo;
        public Text secondsText;
        public Text gainText;
        float seconds;
        /// <summary>
        /// Makes the end-of-countdown info request go out only once; an update with nonzero seconds
        /// clears it again.
        /// </summary>
        private bool alreadyGetInfo;

        void OnEnable() {
            EventCenter.Listen("free_coin_info", OnEventUpdate);
            EventCenter.Listen("free_coin_reward", OnEventReward);
        }

        void OnDisable() {
            EventCenter.Ignore("free_coin_info", OnEventUpdate);
            EventCenter.Ignore("free_coin_reward", OnEventReward);
        }

        void OnEventUpdate(params object[] args) {
            // 进度
            seconds = ActivityFreeCoin.inst.coinSeconds;
            gainText.text = Utils.MoneyFormat(ActivityFreeCoin.inst.coinGain, 9);
            // Only exactly 0 shows the button; any other value, including a negative one, shows
            // the counter.
            if (seconds == 0) {
                ShowButton();
            } else {
                ShowCounter();
                alreadyGetInfo = false;
            }
        }

        void OnEventReward(params object[] args) {
            if(ActivityFreeCoin.inst.type != 1)
                return;
            NetSender.FreeCoinInfo();
            GameReward.Inst.ShowReward(ActivityFreeCoin.inst.rewards, ActivityFreeCoin.inst.msgArtifactAddition);
        }

        // Use this for initialization
        void Start() {
        }

        public void OnClickGetReawrd() {
            NetSender.FreeCoinGet(1);
        }

        // Update is called once per frame
        void Update() {
            SetSecondText();
        }

        /// <summary>
        /// Before any info arrives, seconds is 0, so the first frame sends one info request. The
        /// text changes only while seconds is positive, so the last value drawn stays until the
        /// next info event.
        /// </summary>
        private void SetSecondText() {
            if(seconds <= 0) {
                if(!alreadyGetInfo) {
                    NetSender.FreeCoinInfo();
                    alreadyGetInfo = true;
                }
                return;
            }
            seconds -= Time.deltaTime;
            secondsText.text = GetSecondTimeString((int)seconds);
        }

        private void ShowButton() {
            btnGo.SetActive(true);
            counterGo.SetActive(false);
        }

        private void ShowCounter() {
            btnGo.SetActive(false);
            counterGo.SetActive(true);
        }

        /// <summary>
        /// Splits whole seconds into zero-padded hours, minutes and seconds. For example, 3725
        /// gives 5 seconds, 62 minutes, then hour 1 and minute 2, shown as "01 : 02 : 05". Hours
        /// above 99 keep all their digits.
        /// </summary>
        private string GetSecondTimeString(int seconds) {
            int today_second = seconds % 60;
            int today_minute = seconds / 60;
            int today_hour = today_minute / 60;
            today_minute = today_minute % 60;
            return NumToStr(today_hour) + " : " + NumToStr(today_minute) + " : " + NumToStr(today_second);
        }

        private string NumToStr(int num) {
            if(num < 10) {
                return "0" + num;
            }
            return num.ToString();
        }
    }
}
