/*
 * Parses a week reward claim reply into code, userId, gameId and the claimed reward_id. It also
 * builds a map from item id to count out of the rewards array.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgWishPoolWeekReward : MsgBase
    {
        public int code = 0;
        public int userId = 0;
        public int gameId = 0;
        public int rewardId = 0;
        public Dictionary<int, int> rewards;
        public MsgWishPoolWeekReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            userId = Int(result, "userId");
            gameId = Int(result, "gameId");
            rewardId = Int(result, "reward_id");

            JArray itemArray = (JArray)result.GetValue("rewards");
            // rewards stays null when the array is empty.
            if (itemArray.Count > 0)
            {
                rewards = new Dictionary<int, int>();
                for (int i = 0; i < itemArray.Count; i++)
                {
                    JObject item = (JObject)itemArray[i];
                    string name = String(item, "name", "");
                    // user:chip is stored under 101 with its count. Any other item takes its id
                    // from the four characters at index 6 and always counts as 1, whatever its
                    // count field says.
                    if (name.Equals("user:chip"))
                    {
                        rewards.Add(101, Int(item, "count", 0));
                    } else
                    {
                        rewards.Add(int.Parse(name.Substring(6, 4)), 1);
                    }
                }
            }
        }
    }
}
