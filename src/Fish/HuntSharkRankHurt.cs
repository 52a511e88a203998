/*
 * Single-damage ranking tab. Start requests the ranking, and "activity_cnysingdamagerank" fills
 * the date, the player's best damage and rank, and up to six reward rows. A button opens
 * yesterday's results.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
    public class HuntSharkRankHurt : MonoBehaviour {
        public Text month;
        public Text day;
        public Text maxHurt;
        public Text rank; // my rank
        public UIScrollView scrooView;


        void Start() {
            NetSender.SendFishMsg("game", "getCNYSingleDamageRank");
        }

        void OnEnable() {
            EventCenter.Listen("activity_cnysingdamagerank", OnEvtHurtRank);
        }

        void OnDisable() {
            EventCenter.Ignore("activity_cnysingdamagerank", OnEvtHurtRank);
        }


        public void OnBtnYesterday() {
            UIPopup.Load("ui_activity_hunt_shark", "yesterday");
        }

        void OnEvtHurtRank(params object[] arr) {
            month.text = ActivityHuntShark.inst.month.ToString();
            day.text = ActivityHuntShark.inst.day.ToString();
            maxHurt.text = ActivityHuntShark.inst.maxHurt.ToString();
            rank.text = ActivityHuntShark.inst.rank.ToString();

            // Rows are rebuilt on each event. Entries past the sixth are never shown, however many
            // hurtItems holds.
            scrooView.Clear();
            for (int i = 0, cnt = ActivityHuntShark.inst.hurtItems.Count; i < cnt; i++) {
                if (i >= 6) break;
                scrooView.Copy(i).GetComponent<HuntSharkRankHurtItem>().Init(ActivityHuntShark.inst.hurtItems[i]);
            }
        }
    }
}
