/*
 * Lobby entry button that syncs the "lobby" resource group before opening the monopoly panel,
 * requests the map on start, and runs the same activity countdown as the dock.
 */
using UnityEngine;

namespace Fish
{
    public class MonopolyLobbyBtn : MonoBehaviour
    {
        public void OnBtnMonopolyLobby()
        {
            // The progress callback is empty; the report and panel open happen only when the sync
            // succeeds.
            Res.SyncGroups(p =>
            {

            }, success =>
            {
                if (success)
                {
                    BI.Inst.ReportBiJustOnce(120212);
                    PopTop.Show("ui_monopoly", "monopoly");
                }
            }, "lobby");
        }

        void Start()
        {
            NetSender.SendFishMsg("game", "monopoly_map");
        }

        bool isActivityOver = false;

        // Update is called once per frame
        void Update()
        {
            if (isActivityOver)
                return;

            // Decrements the shared MonopolyData counter, just as MonopolyDock.Update does.
            MonopolyData.activityLeftSecond -= Time.deltaTime;

            // Same -1 threshold and one-shot latch as the dock, but no new_activity request.
            if (MonopolyData.activityLeftSecond <= -1)
            {
                isActivityOver = true;
                EventCenter.Trigger("monopoly_activity_over");
            }
        }
    }

}
