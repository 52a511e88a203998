/*
 * Reads an egg reward reply from "result", copying code, ids and eggIndex, then turning the first
 * "rewards" entry into an item id and count in the rewards dictionary.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgChristmasEggGetReward : MsgBase
    {
        public int userId;
        //返回码，0为页面用，1表示成功，-1表示数据不合法，-2表示蛋已收获，-3表示等级未达标，-4表示背包已满，-5表示蛋等级满级，-6表示未在凌晨12-1点之间，
        //-7表示活动已结束，-10表示其他错误
        public int code;
        public int gameId;
        public int eggIndex;//蛋编号，1-6
        public Dictionary<int, int> rewards;

        public MsgChristmasEggGetReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");

            this.code = Int(result, "code");
            this.userId = Int(result, "userId");
            this.gameId = Int(result, "gameId");
            this.eggIndex = Int(result, "eggIndex");
            
            JArray reward = (JArray)result.GetValue("rewards");
            // rewards is always created, so an empty array leaves it empty but never null. The
            // "rewards" array itself must exist.
            rewards = new Dictionary<int, int>();
            // Only the first entry is read. Any further entries are ignored.
            if (reward.Count > 0)
            {
                JObject item = (JObject)reward[0];
                string type = String(item, "type","");
                int count = Int(item, "count");
                int itemId = 0;
                if (type == "item")
                {
                    // For type "item", 10000 is subtracted from kindId. For example, kindId 13106
                    // gives 3106.
                    itemId = Int(item, "kindId") - 10000; 
                }
                else if (type == "asset")
                {
                    // For type "asset", chip maps to 101 and diamond to 102. Any other kindId, or
                    // any other type, leaves itemId at 0.
                    if (String(item, "kindId", "").Equals("user:chip")){
                        itemId = 101;
                    }else if (String(item, "kindId", "").Equals("user:diamond"))
                    {
                        itemId = 102;
                    }
                }
                rewards.Add(itemId, count);
            }
        }
    }
}
