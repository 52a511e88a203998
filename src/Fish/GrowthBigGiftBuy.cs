namespace Fish
{
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    /// <summary>
    /// Purchase window for the growth fund. The buy button is visible only while the fund is
    /// locked, checked at Start and again on each purchase-success event. OnBtnBuy goes through the
    /// store purchase when the player's conch balance is under 1980; otherwise it asks for
    /// confirmation and then orders the same product id directly. Icons call ShowTips and HideTips
    /// to place one shared tooltip at their own position.
    /// </summary>
    public class GrowthBigGiftBuy : WindowBase
    {
        public GameObject tips;
        public Text title;
        public Text desc;
        public GameObject btnBuy;

        void Start()
        {
            // Passing null works because the handler ignores its arguments.
            OnEvtUpdate(null);
        }

        private void OnEnable()
        {
            EventCenter.Listen("evt_buy_grow_up_sucess", OnEvtUpdate);
        }
        private void OnDisable()
        {
            EventCenter.Ignore("evt_buy_grow_up_sucess", OnEvtUpdate);
        }
        private void OnEvtUpdate(object[] arr)
        {
            btnBuy.SetActive(!ActivityGrowthBigGift.inst.isUnlock);
        }
        public void ShowTips(string title, string desc, Vector3 pt)
        {
            tips.SetActive(true);
            tips.transform.localPosition = pt;
            this.title.text = title;
            this.desc.text = desc;
        }
        public void HideTips()
        {
            tips.SetActive(false);
        }

        public void OnBtnBuy()
        {
            if (HandlerPlayerProperty.inst.conch < 1980)
                StoreEx.inst.Buy("TY28TEXGUF0198001", "", "成长基金", 1980);
            else
                MessageBox.Inst.Show(DoOrderTransaction, null, Config.Str("string_goumaichengzhangjijin"));
        }

        void DoOrderTransaction()
        {
            NetSender.OrderTransaction("TY28TEXGUF0198001");
        }
    }
}
