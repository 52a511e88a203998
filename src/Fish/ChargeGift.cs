/*
 * Fills an activity panel from the JSON passed to Init: a date range, a progress bar and count out
 * of 35, and a claim button styled by the "rw" and "satisfy" fields. The button sends a reward
 * request for "charge". While the panel is enabled, a reward event grays the button.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
    public class ChargeGift : ActivityBase {

        //-----------------------------------------------------

        public Button btnGet;
        public Image btnImage;
        public Text btnLabel;
        public Slider slider;
        public Text date;
        public Text percent;

        //-----------------------------------------------------

        override public void Init (JObject jobj) {
            string startTime = (string) jobj.GetValue("startTime");
            string endTime = (string) jobj.GetValue("endTs");
            date.text = Utils.FormatDate(startTime, endTime);

            // Progress is rmbs out of a fixed 35: for example, rmbs 7 sets the slider to 0.2 and
            // the text to "7/35". The text always shows the raw count.
            int rmbs = (int) jobj.GetValue("rmbs");
            slider.value = rmbs / 35f;
            percent.text = string.Format("{0}/35", rmbs);

            int rw = (int) jobj.GetValue("rw");
            int satisfy = (int) jobj.GetValue("satisfy");
            // There are three states. With rw 0 and satisfy 1 the button is enabled with normal
            // colours. With rw 0 and satisfy 0 it is gray and disabled. Any nonzero rw makes it
            // gray and disabled with the claimed text.
            btnGet.enabled = rw == 0 && satisfy == 1;
            if (rw == 0) {
                if (satisfy == 0) {
                    Utils.SetGray(btnImage);
                    Utils.SetGray(btnLabel);
                    btnLabel.text = Config.Str("string_weidacheng");
                } else {
                    Utils.SetNormal(btnImage);
                    Utils.SetNormal(btnLabel);
                    btnLabel.text = Config.Str("string_lingqu");
                }
            } else {
                Utils.SetGray(btnImage);
                Utils.SetGray(btnLabel);
                btnLabel.text = Config.Str("string_yilingqu");
            }
        }

        void OnEnable () {
            EventCenter.Listen("evt_activity_fish_reward", OnEvtFishReward);
        }

        void OnDisable () {
            EventCenter.Ignore("evt_activity_fish_reward", OnEvtFishReward);
        }

        /// <summary>
        /// Grays the button on any reward event of this name; btnGet.enabled is left unchanged.
        /// </summary>
        void OnEvtFishReward(params object[] args) {
            Utils.SetGray(btnImage);
            Utils.SetGray(btnLabel);
            btnLabel.text = "已领取";
        }

        public void OnBtnGet () {
            NetSender.SendFishMsg("activity_fish", "reward", "activityId", "charge");
        }
    }
}
