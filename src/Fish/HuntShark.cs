/*
 * Hosts the hunt-shark activity panel. It shows the torpedo count and swaps among three tab
 * prefabs as their toggles change. Init stores the activity JSON, and the first tab passes that
 * JSON on to HuntSharkMain. Start asks the server for the activity state and selects the first
 * tab. The torpedo text updates on each "update_new_year_data" event.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
    public class HuntShark : ActivityBase {
        public UIToggleGroupFnt group;
        public Text torpedo;
        public Toggle shark;
        public Toggle rank1;
        public Toggle rank2;
        public Transform tab;

        /// <summary>
        /// Set by Init. It must be assigned before the first tab turns on, because
        /// HuntSharkMain.Init reads its "show_rewards" and date fields.
        /// </summary>
        private JObject data;
        private string currTabName;
        private GameObject currTab;

        void Start() {
            group.Refresh();
            NetSender.SendFishMsg("game", "enterCNYDefend");
            shark.onValueChanged.AddListener(value => OnToggle("tab1", value));
            rank1.onValueChanged.AddListener(value => OnToggle("tab2", value));
            rank2.onValueChanged.AddListener(value => OnToggle("tab3", value));
            // The listeners are attached first, so this change reaches OnToggle and loads the
            // first tab.
            shark.isOn = true;
        }

        void OnEnable() {
            EventCenter.Listen("update_new_year_data", OnEvtHuntShark);
        }

        void OnDisable() {
            EventCenter.Ignore("update_new_year_data", OnEvtHuntShark);
        }

        void OnEvtHuntShark(params object[] arr) {
            torpedo.text = ActivityHuntShark.inst.torpedo.ToString();
        }

        public override void Init(JObject jobj) {
            data = jobj;
        }

        public void OnBtnGetTorpedo() {
            UIPopup.Load("ui_activity_hunt_shark", "get_torpedo");
        }

        public void OnToggle(string tabName, bool isOn) {
            if (isOn) {
                // A prefab is loaded under tab only when the tab name differs from the last one
                // loaded. Turning the same toggle on again reuses currTab.
                if (currTabName != tabName) {
                    currTabName = tabName;
                    currTab = Asset.LoadPrefab(tab, "ui_activity_hunt_shark", tabName);
                }

                if (tabName == "tab1") {
                    currTab.GetComponent<HuntSharkMain>().Init(data);
                } else if (tabName == "tab2") {
                    NetSender.ReportNotify("gan_nian_shou");
                }
            } else {
                // The toggle being switched off destroys whatever prefab is current.
                if (currTab != null) {
                    Object.Destroy(currTab);
                }
            }
        }
    }
}
