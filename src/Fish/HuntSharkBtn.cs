/*
 * Opens the activity window on the hunt-shark tab once the "activity" resource group syncs. If the
 * sync fails, nothing opens.
 */
using UnityEngine;

namespace Fish {
    public class HuntSharkBtn : MonoBehaviour {
        public void OnBtnHuntShark() {
            Activity.inst.showTab = "狩猎大白鲨";
            Res.SyncGroups(p => { }, success => {
                if (success) {
                    UIPopup.Load("ui_activity", "activity");
                }
            },
            "activity");
        }
    }
}
