/*
 * Reads a purchase reward reply: result.code is always stored, and each rwd entry's name is turned
 * into an item id with Config.GetItemId and paired with its count as a MsgGiftItem.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgGiftStoreReward : MsgBase
    {
        public List<MsgGiftItem> rewards = new List<MsgGiftItem>();
        public int code;
        public MsgGiftStoreReward(JObject jobj)
        {
            JObject result = (JObject)jobj.GetValue("result");
            code = Int(result, "code");
            JToken jtokenRwd = result.GetValue("rwd");
            // When rwd is absent, GetValue returns null, so rewards stays empty while code keeps
            // the value already read.
            if(jtokenRwd == null)
            {
                return;
            }
            JArray jarrRwd = (JArray)jtokenRwd;
            for (int i = 0; i < jarrRwd.Count; i++)
            {
                JObject jobjRwd = (JObject)jarrRwd[i];
                string name = String(jobjRwd, "name");
                int itemId = Config.GetItemId(name);
                int count = Int(jobjRwd, "count");
                MsgGiftItem giftItem = new MsgGiftItem(itemId, count);
                rewards.Add(giftItem);
            }
        }
    }
}
