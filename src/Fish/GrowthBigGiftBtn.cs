/*
 * Entry button for the growth fund. It requests the fund list over the table or general channel,
 * sets the activity tab to show, then loads the activity resource group and opens the activity
 * popup only if loading succeeded. The progress callback does nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Fish
{
    public class GrowthBigGiftBtn : MonoBehaviour
    {
        public void OnBtnGrowthBigGift()
        {
            if (Game.playing)
                NetSender.SendTableMsg("table_call2", "grow_up_fund_list");
            else
                NetSender.SendFishMsg("game", "grow_up_fund_list");

            Activity.inst.showTab = "成长基金";

            Res.SyncGroups((p) =>
            {
            }, (success) =>
            {
                if (success)
                    UIPopup.Load("ui_activity", "activity");
            }, "activity");
        }
    }
}
