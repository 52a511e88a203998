/*
 * Right-side dock for the online gift, created hidden with order 9. It shows at Start when the
 * model reports a reward. While enabled it follows the update and over events, showing on update
 * and hiding when over.
 */
using UnityEngine;

namespace Fish
{
    // 在线有礼入口 (OnlineGfitEntry): 有奖励时显示, 领完隐藏
    public class DockOnlineGift : Dock
    {
        public DockOnlineGift() : base("ui_online_gift", "online_gift_entry", Dock.Position.Right, 9, false)
        {
        }

        void Start()
        {
            if (OnlineGiftModel.inst.HasReward())
            {
                Show();
            }
        }

        void OnEnable()
        {
            EventCenter.Listen("evt_online_gift_update", OnEvtUpdate);
            EventCenter.Listen("evt_online_gift_over", OnEvtOver);
        }

        void OnDisable()
        {
            EventCenter.Ignore("evt_online_gift_update", OnEvtUpdate);
            EventCenter.Ignore("evt_online_gift_over", OnEvtOver);
        }

        void OnEvtUpdate(params object[] arr)
        {
            Show();
        }

        void OnEvtOver(params object[] arr)
        {
            Hide();
        }
    }
}
