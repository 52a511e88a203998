/*
 * A top-slot charge button, shown only when ShopData.inst.isPenny is zero or less. In that case it
 * listens for one penny-charge success, then unsubscribes and hides for good.
 */
using UnityEngine;

namespace Fish
{
    public class DockCharge : Dock
    {
        public DockCharge() : base("ui_lobby", "btnCharge", Dock.Position.Top, 8, false)
        {


        }

        void Start()
        {
            if (ShopData.inst.isPenny <= 0)
            {
                Show();
                EventCenter.Listen("penny_charge_success", OnEvtChargeSuccess);
            }
        }

        void OnEvtChargeSuccess(params object[] arr)
        {
            // Unsubscribing before Hide makes this a one-shot handler.
            EventCenter.Ignore("penny_charge_success", OnEvtChargeSuccess);
            Hide();
        }
    }
}
