/*
 * Main hunt-shark tab. Init fills the banner image, the activity date text and the reward tip
 * icons from the activity JSON. The HP slider follows each "update_new_year_data" event. The
 * attack buttons spend 1 or 10 torpedoes, or open the torpedo window when short. Each attack
 * button disables itself when it fires, and stays off until "evt_activity_unlock" arrives.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
    public class HuntSharkMain : MonoBehaviour {
        public ActivityTipsPointer[] pointers;
        public Image img;
        public Text date;

        public Slider slider;
        public Text progress;

        public HuntSharkMainShark shark;

        public Button btnAttack1;
        public Button btnAttack10;


        void OnEnable() {
            EventCenter.Listen("update_new_year_data", OnEvtHuntShark);
            EventCenter.Listen("evt_activity_unlock", OnEventActivityUnlock);
        }

        void OnDisable() {
            EventCenter.Ignore("update_new_year_data", OnEvtHuntShark);
            EventCenter.Ignore("evt_activity_unlock", OnEventActivityUnlock);
        }


        public void Init(JObject data) {
            // The banner uses the icon_cdn of the first show_rewards entry, so that array must not
            // be empty.
            string address = (string)((JObject)((JArray)data.GetValue("show_rewards"))[0]).GetValue("icon_cdn");
            Utils.HttpImg(img, address);

            string startTime = (string)data.GetValue("startTime");
            string endData = (string)data.GetValue("endData");

            // Characters 4-5 and 6-7 of startTime and endData fill the format, so both strings
            // need at least eight characters. The result is also kept in ActivityHuntShark for the
            // rank tab.
            ActivityHuntShark.inst.date = string.Format(Config.Str("string_huodongshijianX"), startTime.Substring(4, 2),
                startTime.Substring(6, 2), endData.Substring(4, 2), endData.Substring(6, 2));
            date.text = ActivityHuntShark.inst.date;


            JArray rewards = (JArray)data.GetValue("show_rewards");
            for (int idx = 0; idx < rewards.Count; idx++) {
                // The pointers array must have at least as many entries as there are rewards.
                ActivityTipsPointer pointer = pointers[idx];
                JObject reward = (JObject)rewards[idx];
                pointer.title = Config.Str((string)reward.GetValue("tips_name"));
                pointer.desc = Config.Str((string)reward.GetValue("tips_detail")).Replace("|", "\n");

                string icon = (string)reward.GetValue("icon_cdn");
                string subScript = (string)reward.GetValue("subscript");
                Image iconImg = pointer.GetComponent<Image>();
                Text subScriptText = pointer.transform.GetChild(0).GetComponent<Text>();
                // This one subscript swaps in a dedicated sprite and blanks the text. Every other
                // subscript is used as a string key.
                if (subScript == "最高1亿") {
                    iconImg.sprite = Asset.LoadSprite("atlas_activity_hunt_shark", "txt_1billion");
                    subScriptText.text = "";
                } else {
                    iconImg.sprite = Asset.LoadSprite("atlas_icon", icon);
                    subScriptText.text = Config.Str(subScript);
                }

                // The cast needs show_effects present as a boolean on every reward.
                bool showEffect = (bool)reward.GetValue("show_effects");
                if (showEffect) {
                    Asset.LoadPrefab(pointer.transform, "effect", "ui_icon_public00");
                }
            }

            OnEvtHuntShark();
        }


        public void OnBtnHit1() {
            if (ActivityHuntShark.inst.torpedo > 0) {
                // hitCount is set before the request, so HuntSharkMainShark can pick the single or
                // tenfold animation when the hit result comes back.
                ActivityHuntShark.inst.hitCount = 1;
                NetSender.HuntShark(1);
                btnAttack1.enabled = false;
            } else {
                UIPopup.Load("ui_activity_hunt_shark", "get_torpedo");
            }
        }

        public void OnBtnHit10() {
            // The ten-hit needs at least 10 torpedoes. The single hit needs only one.
            if (ActivityHuntShark.inst.torpedo >= 10) {
                ActivityHuntShark.inst.hitCount = 10;
                NetSender.HuntShark(10);
                btnAttack10.enabled = false;
            } else {
                UIPopup.Load("ui_activity_hunt_shark", "get_torpedo");
            }
        }

        void OnEvtHuntShark(params object[] arr) {
            // Avoids dividing by zero before HP data arrives. Example: currHp 300 of 1200 gives a
            // slider value of 0.25 and "300/1200".
            if (ActivityHuntShark.inst.fullHp != 0) {
                slider.value = ((float)ActivityHuntShark.inst.currHp) / ActivityHuntShark.inst.fullHp;
                progress.text = string.Format("{0}/{1}", ActivityHuntShark.inst.currHp, ActivityHuntShark.inst.fullHp);
            } else {
                slider.value = 0f;
                progress.text = "0/0";
            }
        }

        void OnEventActivityUnlock(object[] arr) {
            btnAttack1.enabled = true;
            btnAttack10.enabled = true;
        }

        void OnHitFinish() {
            if (Game.playing) {
                // The same request goes on the table channel while a game is running, and on
                // "game" otherwise.
                NetSender.SendTableMsg("table_call2", "enterCNYDefend");
            } else {
                NetSender.SendTableMsg("game", "enterCNYDefend");
            }
        }
    }
}
