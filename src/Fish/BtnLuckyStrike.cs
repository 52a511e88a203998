/*
 * Sets the activity tab, syncs the "activity" resource group, and loads the activity popup only if
 * the sync reports success.
 */
using Fish;
using UnityEngine;
using UnityEngine.UI;
namespace Fish
{
    public class BtnLuckyStrike : MonoBehaviour
    {
        public void OnBtnLuckyStrike()
        {
            Activity.inst.showTab = "鸿运当头";
            // Progress reports are ignored. On failure nothing opens, though showTab stays set.
            Res.SyncGroups(delegate (float p)
            {
                return;
            },
            delegate (bool success)
            {
                if (success)
                {
                    UIPopup.Load("ui_activity", "activity", false);
                }
            }, "activity");//---UI activity所在的资源组
        }
    }
}
