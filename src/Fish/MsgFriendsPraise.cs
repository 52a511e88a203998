/*
 * Parses a praise reply. Header fields and praiseLeftCount come from "result". Each element of
 * "result.rewards" becomes a name/count pair, and each element of "result.objectUsers" becomes an
 * int in a list.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Fish
{
    public class MsgFriendsPraise : MsgBase
    {
        public string action;
        public int gameId;
        public int userId;
        public int code;
        public int praiseLeftCount;
        public List<Rewards> rewards = new List<Rewards>();
        public List<int> objectUsers = new List<int>();
        public MsgFriendsPraise(JObject obj)
        {
            JObject result = (JObject) obj["result"];
            action = String(result, "action", "");
            gameId = Int(result, "gameId", 0);
            userId = Int(result, "userId", 0);
            code = Int(result, "code", 0);
            praiseLeftCount = Int(result, "praiseLeftCount", 0);
            // Both "rewards" and "objectUsers" must be present as arrays; an empty array yields an
            // empty list.
            JArray crewards = (JArray) result["rewards"];
            for (int i = 0; i < crewards.Count; i++)
            {
                Rewards reward = new Rewards();
                JObject obj1 = (JObject) crewards[i];
                reward.name = String(obj1, "name", "");
                reward.count = Int(obj1, "count", 0);
                rewards.Add(reward);
            }
            
            JArray cusers = (JArray) result["objectUsers"];
            for (int i = 0; i < cusers.Count; i++)
            {
                // The explicit cast needs each element to be convertible to int; any other element
                // throws.
                int objectUserId = (int) cusers[i];
                objectUsers.Add(objectUserId);
            }
        }

        public class Rewards
        {
            public string name;
            public int count;
        }
    }
    
}
