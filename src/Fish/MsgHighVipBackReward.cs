/*
 * Unpacks a reward reply: gameId, userId and code come from the result object, and dayIndex and
 * the reward list are read from its nested res object only when code is 0. Each reward entry
 * becomes a RewardItem whose count comes from the entry's count and whose itemId is derived from
 * the entry's name string.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Fish;
namespace Fish
{
    public class MsgHighVipBackReward : MsgBase
    {
        public int gameId;
        public int userId;
        public int code;
        public int dayIndex;
        public class RewardItem
        {
            public int itemId;
            public int itemCount;
        }
        public List<RewardItem> rewards;
        public MsgHighVipBackReward(JObject obj)
        {
            var result = obj.GetValue("result") as JObject;
            gameId = Int(result, "gameId", 0);
            userId = Int(result, "userId", 0);
            code = Int(result, "code", 0);
            // For any nonzero code, dayIndex stays 0 and rewards stays null, so readers must check
            // rewards before use.
            if (code == 0)
            {
                var res = result.GetValue("res") as JObject;
                dayIndex = Int(res, "dayIndex", 0);
                rewards = new List<RewardItem>();
                var rewardsArray = res.GetValue("rewards") as JArray;
                for (int i = 0; i < rewardsArray.Count; i++)
                {
                    RewardItem temp = new RewardItem();
                    var jo = rewardsArray[i] as JObject;
                    temp.itemCount = Int(jo, "count", 0);
                    var name = String(jo, "name", "");
                    if(name == "user:chip")
                    {
                        temp.itemId = 101;
                    }
                    else if (name == "user:diamond")
                    {
                        temp.itemId = 102;
                    }
                    else
                    {
                        // Other names are split on ":1" and the second piece is parsed, e.g.
                        // "item:1234" gives 234; a name lacking ":1" makes the [1] index throw.
                        temp.itemId = int.Parse(name.Split(new string[] { ":1" }, StringSplitOptions.None)[1]);
                    }
                    

                    rewards.Add(temp);
                }
            }
        }
    }
}
