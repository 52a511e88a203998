/*
 * A three-day-gift dock button in the left slot. It subscribes to the refresh event before asking
 * the model for activity data, then shows the button if the model already allows it. Every later
 * refresh event shows or hides it from ThreeDayGiftModel.inst.canShow.
 */
using UnityEngine;

namespace Fish
{
    public class Dock3DayGift : Dock
    {
        public Dock3DayGift() : base("ui_lobby", "3day_gift_btn", Dock.Position.Left, 0, false)
        {


        }

        void Start()
        {
            // Subscribing first means any refresh event that follows the request below is not
            // missed.
            EventCenter.Listen(ThreeDayGiftConst.EVT_REFRESH_THREE_DAY_UI, OnShow3DayBtn);
            ThreeDayGiftModel.inst.ReqActInfo();
            if (ThreeDayGiftModel.inst.canShow)
            {
                Show();
            }
        }

        private void OnDestroy()
        {
            EventCenter.Ignore(ThreeDayGiftConst.EVT_REFRESH_THREE_DAY_UI, OnShow3DayBtn);
        }

        void OnShow3DayBtn(params object[] arr)
        {
            if (ThreeDayGiftModel.inst.canShow)
            {
                Show();
            }
            else
            {
                Hide();
            }
        }
    }
}
