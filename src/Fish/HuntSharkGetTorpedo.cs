/*
 * Torpedo purchase window. It lists the torpedo drop numbers per fish and lets the player choose a
 * quantity from 1 to 999 priced at 60 conch each. It also offers a free claim or a jump into a
 * fishing room. Buying asks for confirmation and then sends the request. The window closes when
 * the "get_fire_result" event arrives.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
    public class HuntSharkGetTorpedo : WindowBase {
        public Text buyCount;
        public Text couponCount;
        public Button btnSub;
        public Button btnAdd;
        public Button btnSub10;
        public Button btnAdd10;

        public Text[] drops;

        /// <summary>
        /// Chosen quantity. It starts at 10 and is clamped by Refresh after every button press.
        /// </summary>
        private int readyBuyCount = 10;


        void Start() {
            OnEvtHuntShark();
        }

        void OnEnable() {
            EventCenter.Listen("update_new_year_data", OnEvtHuntShark);
            EventCenter.Listen("get_fire_result", OnEvtBuySuccess);
        }

        void OnDisable() {
            EventCenter.Ignore("update_new_year_data", OnEvtHuntShark);
            EventCenter.Ignore("get_fire_result", OnEvtBuySuccess);
        }


        /// <summary>
        /// Writes the values into drops in the dictionary's enumeration order, so drops needs at
        /// least as many entries as fishDrop.
        /// </summary>
        void OnEvtHuntShark(params object[] arr) {
            int idx = 0;
            foreach (int val in ActivityHuntShark.inst.fishDrop.Values) {
                drops[idx++].text = val.ToString();
            }
        }

        void OnEvtBuySuccess(params object[] arr) {
            MessageBox.Inst.Show(Config.Str("string_feidangoumaichenggong"));
            CloseWindow();
        }


        public void OnBtnGet() {
            NetSender.SendFishMsg("game", "getFirecracker");
        }

        public void OnBtnFish() {
            Logic.EnterRoom(0, false);
        }

        public void OnBtnBuy() {
            string content;
            // Each torpedo costs 60 conch. With 10 selected, 600 conch is needed; below that the
            // prompt offers the shop instead of the purchase.
            if (HandlerPlayerProperty.inst.conch < readyBuyCount * 60) {
                content = string.Format(Config.Str("string_dianquanbuzu2"), readyBuyCount * 60);
                MessageBox.Inst.Show(OpenShop, null, content);
                return;
            }

            content = string.Format(Config.Str("string_xiaohaodianquangoumaifeidan"), readyBuyCount * 60);
            // Buy runs only if the player confirms the message box.
            MessageBox.Inst.Show(Buy, null, content);
        }

        void OpenShop() {
            Shop.ShowWindow("conch", true);
            BI.Inst.ReportBi(120074);
        }

        public void OnBtnSub() {
            --readyBuyCount;
            Refresh();
        }

        public void OnBtnAdd() {
            ++readyBuyCount;
            Refresh();
        }

        public void OnBtnSub10() {
            readyBuyCount -= 10;
            Refresh();
        }

        public void OnBtnAdd10() {
            readyBuyCount += 10;
            Refresh();
        }

        void Refresh() {
            // Keeps the quantity within 1..999. Example: 995 plus 10 gives 1005, which clamps to
            // 999 and greys out both add buttons.
            readyBuyCount = Mathf.Max(1, Mathf.Min(readyBuyCount, 999));

            if (readyBuyCount == 1) {
                Utils.SetGray(btnSub.GetComponent<Image>());
                Utils.SetGray(btnSub10.GetComponent<Image>());
                // Disabling the Button component stops clicks, and SetGray only changes the
                // image's look.
                btnSub.enabled = false;
                btnSub10.enabled = false;
            } else {
                Utils.SetNormal(btnSub.GetComponent<Image>());
                Utils.SetNormal(btnSub10.GetComponent<Image>());
                btnSub.enabled = true;
                btnSub10.enabled = true;
            }

            if (readyBuyCount == 999) {
                Utils.SetGray(btnAdd.GetComponent<Image>());
                Utils.SetGray(btnAdd10.GetComponent<Image>());
                btnAdd.enabled = false;
                btnAdd10.enabled = false;
            } else {
                Utils.SetNormal(btnAdd.GetComponent<Image>());
                Utils.SetNormal(btnAdd10.GetComponent<Image>());
                btnAdd.enabled = true;
                btnAdd10.enabled = true;
            }

            buyCount.text = readyBuyCount.ToString();
            // The shown price is the quantity times 60, the same figure OnBtnBuy checks against
            // conch.
            couponCount.text = (readyBuyCount * 60).ToString();
        }


        void Buy() {
            NetSender.SendFishMsg("game", "buyFirecrackerByConch", "buyCount", readyBuyCount);
        }
    }
}
