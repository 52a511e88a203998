/*
 * Button handler that requests growth gift info and opens the growth gift popup.
 */
using UnityEngine;

namespace Fish
{
    public class GrowthGiftBtn : MonoBehaviour
    {
        public void OnBtnGrowthGift()
        {
            NetSender.SendFishMsg("growth_gift", "info");
            UIPopup.Load("ui_growth_gift", "growth_gift");
        }
    }
}
