/*
 * Prompt whose OK opens the activity window on the hunt-shark tab after the resources sync. Cancel
 * only closes it.
 */
namespace Fish {
    public class HuntSharkDropTorpedo : WindowBase {
        public void OnBtnOK() {
            Activity.inst.showTab = "狩猎大白鲨";
            Res.SyncGroups(p => { }, success => {
                if (success) {
                    UIPopup.Load("ui_activity", "activity");
                }
            },
                "activity");

            // The window closes right away and does not wait for the sync to finish.
            CloseWindow();
        }

        public void OnBtnCancel() {
            CloseWindow();
        }
    }
}
