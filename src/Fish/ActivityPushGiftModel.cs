/*
 * Tracks a gift that is tied to push notifications: it sends requests for the gift's status or for
 * claiming it, and handles the server's JSON replies. SendUpdateGiftInfoMessage asks for status,
 * and HandleUpdateGiftInfoMessage stores the reply's state, next timestamp and reward list on the
 * shared instance. SendGetGiftMessage claims the gift. HandleGetGiftMessage then shows the granted
 * rewards, marks the gift as taken and asks for fresh status. Checking and requesting notification
 * permission goes straight to the SDK interface.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class ActivityPushGiftModel : MsgBase
    {
        public static ActivityPushGiftModel inst = new ActivityPushGiftModel();
        public int ErrorCode;

        /// <summary>
        /// Starts at 1, so IsGetReward reports true until a status reply sets it from the "state"
        /// field. The fallback is 0 when that field is absent.
        /// </summary>
        private int State = 1;

        /// <summary>
        /// Set from the reply's "next_ts" field on each successful status reply.
        /// </summary>
        private Int64 RewardTS;

        /// <summary>
        /// Rebuilt on each successful status reply. Claim replies build their own list and leave
        /// this one untouched.
        /// </summary>
        public readonly List<RewardItem> RewardItems = new List<RewardItem>();

        public class RewardItem
        {
            public Config.Item Item
            {
                get; private set;
            }

            public int Count
            {
                get; private set;
            }

            /// <summary>
            /// Looks up the item config by name and swaps its itemName for the localized string
            /// from Config.Str. The three currency names get itemId 101, 102 or 103, which are the
            /// ids passed on as MsgGiftItem when a claim is shown.
            /// </summary>
            public RewardItem(string name, int count)
            {
                Item = Utils.GetItem(name);
                Item.itemName = Config.Str(Item.itemName);

                if (name == "user:chip")
                {
                    Item.itemId = 101;
                }
                else if (name == "user:diamond")
                {
                    Item.itemId = 102;
                }
                else if (name == "user:coupon")
                {
                    Item.itemId = 103;
                }

                Count = count;
            }
        }

        /// <summary>
        /// Returns early if the message is not a JObject. A nonzero result code is kept in
        /// ErrorCode, and State, RewardTS and RewardItems keep their previous values.
        /// </summary>
        public void HandleUpdateGiftInfoMessage(object msgObj)
        {
            JObject revData = msgObj as JObject;
            if (revData == null)
            {
                return;
            }

            JObject resultData = (JObject) revData.GetValue("result");
            ErrorCode = Int(resultData, "code", 0);
            if (ErrorCode != 0)
            {
                return;
            }

            JObject resData = (JObject)resultData.GetValue("res");
            State = Int(resData, "state", 0);
            RewardTS = Long(resData, "next_ts", 0);

            // Cleared before refilling so rewards from an earlier reply do not linger. If "reward"
            // is missing, the list stays empty.
            RewardItems.Clear();

            JArray item_list = (JArray)resData.GetValue("reward");
            if (item_list != null)
            {
                for (int i = 0; i < item_list.Count; i++)
                {
                    JObject itemData = (JObject)item_list[i];

                    int count = Int(itemData, "count", 0);
                    RewardItem item = new RewardItem(String(itemData, "name", ""), count);

                    RewardItems.Add(item);
                }
            }
        }

        /// <summary>
        /// On a nonzero code it only shows a tip for 2 seconds. State is not changed and no new
        /// status request is sent.
        /// </summary>
        public void HandleGetGiftMessage(object msgObj)
        {
            JObject revData = msgObj as JObject;
            if (revData == null)
            {
                return;
            }

            JObject resultData = (JObject)revData.GetValue("result");
            if (Int(resultData, "code", 0) != 0)
            {
                MessageTip.Inst.Show("领取通知礼包失败！", 2f);
                return;
            }

            List<RewardItem> arr = new List<RewardItem>();
            JObject resData = (JObject)resultData.GetValue("res");

            JArray item_list = (JArray)resData.GetValue("reward");
            if (item_list != null)
            {
                for (int i = 0; i < item_list.Count; i++)
                {
                    JObject itemData = (JObject)item_list[i];

                    int count = Int(itemData, "count", 0);
                    RewardItem item = new RewardItem(String(itemData, "name", ""), count);

                    arr.Add(item);
                }
            }

            // Each reward becomes a MsgGiftItem built from its mapped item id, its count and -1.
            // The reward popup is skipped when the reply lists nothing.
            if (arr.Count > 0)
            {
                List<MsgGiftItem> gift = new List<MsgGiftItem>(arr.Count);
                for (int i = 0; i < arr.Count; i++)
                {
                    MsgGiftItem reward = new MsgGiftItem(arr[i].Item.itemId, arr[i].Count, -1);
                    gift.Add(reward);
                }

                GameReward.Inst.ShowReward(gift, null);
            }

            // Marks the gift as taken locally, then asks the server again so State and RewardItems
            // follow the server's view.
            State = 1;
            SendUpdateGiftInfoMessage();
        }

        public bool IsGetReward()
        {
            return State == 1;
        }

        public bool IsEnableNotification()
        {
            // The SDK returns an int, and any positive value counts as enabled.
            return Framework4Unity.Instance.sdkInterface.IsAllowedNotification() > 0;
        }
        
        public void OpenMobileNotificationView()
        {
            Framework4Unity.Instance.sdkInterface.RequestNotificationPerm();
        }

        public void SendUpdateGiftInfoMessage()
        {
            NetCenter.Send(NetSender.WrapTableMsg("game", "push_gift_info", -1).jobj);
        }

        public void SendGetGiftMessage()
        {
            NetCenter.Send(NetSender.WrapTableMsg("game", "get_push_gift_reward", -1).jobj);
        }
    }
}
