/*
 * A shared model for the online-gift reward, fed by server messages. HandleOnlineGiftMessage
 * stores the result code and reward timestamp, shows the rewards held from the previous message
 * unless isEnter is set, rebuilds RewardItems from reward_items, and raises an update or an over
 * event. HasReward and LastReward interpret the stored code, and SendGetRewardMessage sends the
 * claim request.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// 在线有礼数据
    /// </summary>
    public class OnlineGiftModel : MsgBase
    {
        public static OnlineGiftModel inst = new OnlineGiftModel();

        /// <summary>
        /// 领取返回码
        /// </summary>
        private int ErrorCode { get; set; } = -1;

        /// <summary>
        /// 上次获奖时间
        /// </summary>
        public long RewardTS { get; private set; }

        /// <summary>
        /// 奖励项
        /// </summary>
        public readonly List<RewardItem> RewardItems = new List<RewardItem>();

        /// <summary>
        /// Resolves the item config through Utils.GetItem and replaces its name with the localized
        /// string. The descriptors "user:chip", "user:diamond" and "user:coupon" get ids 101, 102
        /// and 103; any other descriptor keeps the config id.
        /// </summary>
        public class RewardItem
        {
            public Config.Item Item { get; private set; }
            public int Count { get; private set; }

            public RewardItem(string desc, int count)
            {
                Item = Utils.GetItem(desc);
                // 国际化
                Item.itemName = Config.Str(Item.itemName);
                if (desc == "user:chip")
                {
                    Item.itemId = 101;
                }
                else if (desc == "user:diamond")
                {
                    Item.itemId = 102;
                }
                else if (desc == "user:coupon")
                {
                    Item.itemId = 103;
                }
                Count = count;
            }
        }

        public void HandleOnlineGiftMessage(object msgObj)
        {
            JObject msg = msgObj as JObject;
            if (msg == null)
            {
                return;
            }
            JObject data = (JObject)msg.GetValue("result");
            int errorCode = Int(data, "code", 0);
            // Code -2 only shows the tip and returns, so ErrorCode, RewardTS and the held items
            // keep their previous values.
            if (errorCode == -2)
            {
                // -2: 不能观看免费比赛
                // 进入免费区才能观看
                string str = Config.Str("string_freeguide003");
                MessageTip.Inst.Show(str);
                return;
            }
            ErrorCode = errorCode;
            RewardTS = Long(data, "reward_ts", 0);
            // RewardItems is rebuilt only after this block, so the items shown here are the ones
            // held from the previous message.
            if (!Bool(data, "isEnter", false) && RewardItems.Count > 0)
            {
                List<MsgGiftItem> goods = new List<MsgGiftItem>(RewardItems.Count);
                for (int i = 0; i < RewardItems.Count; i++)
                {
                    MsgGiftItem item = new MsgGiftItem(RewardItems[i].Item.itemId, RewardItems[i].Count);
                    goods.Add(item);
                }
                GameReward.Inst.ShowReward(goods);
            }
            // 数据处理
            RewardItems.Clear();
            // When reward_items is absent the list stays empty after the Clear above.
            JArray rewardItems = (JArray)data.GetValue("reward_items");
            if (rewardItems != null)
            {
                for (int i = 0; i < rewardItems.Count; i++)
                {
                    JObject jsonObj = (JObject)rewardItems[i];
                    RewardItem rit = new RewardItem(String(jsonObj, "name"), Int(jsonObj, "count"));
                    RewardItems.Add(rit);
                }
            }

            // The choice depends only on the stored code, not on the item count. A message without
            // "code" reads as 0, which still counts as having a reward.
            if (HasReward())
            {
                // 发送消息，更新界面
                EventCenter.Trigger("evt_online_gift_update");
            }
            else
            {
                // 发送消息，关闭界面
                EventCenter.Trigger("evt_online_gift_over");
            }
        }

        public bool HasReward()
        {
            return ErrorCode != -1;
        }

        /// <summary>
        /// Code -3 marks the final reward; it also satisfies HasReward because it is not -1.
        /// </summary>
        public bool LastReward()
        {
            return ErrorCode == -3;
        }

        public void SendGetRewardMessage()
        {
            NetCenter.Send(NetSender.WrapTableMsg("game", "new_user_get_online_gift_reward").jobj);
        }
    }
}
