/*
 * An artifact button at the bottom (order 9). It shows at Start if the activity list already has
 * "artifact". Otherwise it waits for an activity update, or for a bag holding item 3554, 3555 or
 * 3556, and shows on whichever comes first. Both artifact data requests are sent in every case.
 */
using UnityEngine;

namespace Fish
{
    public class DockArtifact : Dock
    {
        public DockArtifact() : base("ui_artifact", "btn", Dock.Position.Bottom, 9, false)
        {


        }

        void Start()
        {
            if (Hall.activities.Contains("artifact"))
            {
                Show();
            }
            else
            {
                // Listeners are added only on this path and stay after Show. Ignore in OnDestroy
                // also runs when they were never added.
                EventCenter.Listen("evt_new_activity_update", OnEvtNewActivityUpdate);
                EventCenter.Listen("item_list_recive", OnEventBagItemChange);
                EventCenter.Listen("bag_item_change", OnEventBagItemChange);
                NetSender.SendFishMsg("game", "new_activity");                
            }
            NetSender.SendFishMsg("game", "get_artifact_upgrade_conf");
            NetSender.SendFishMsg("game", "get_artifact_info");
        }

        void OnDestroy()
        {
            EventCenter.Ignore("evt_new_activity_update", OnEvtNewActivityUpdate);
            EventCenter.Ignore("item_list_recive", OnEventBagItemChange);
            EventCenter.Ignore("bag_item_change", OnEventBagItemChange);
        }

        void OnEvtNewActivityUpdate(params object[] arr)
        {
            if (Hall.activities.Contains("artifact"))
            {
                Show();
            }
        }

        void OnEventBagItemChange(params object[] arr)
        {
            if (Bag.inst.GetItemInfoById(3554) != null ||
                Bag.inst.GetItemInfoById(3555) != null ||
                Bag.inst.GetItemInfoById(3556) != null)
            {
                Show();
            }
        }
    }
}
