/*
 * Turns a message's result object into a status code and a list of reward items, one per entry of
 * dig_rewards; the nested RewardItem type is also reused by the login reward message.
 */
using System;
using System.Collections.Generic;
using Fish;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgTreasureHunterDigReward : MsgBase
    {
        public int code;
        public List<RewardItem> dig_rewards = new List<RewardItem>();


        public MsgTreasureHunterDigReward(JObject msgObj)
        {
            JObject result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
            JArray json_dig_rewards = (JArray)result.GetValue("dig_rewards");
            // A missing dig_rewards array leaves the list empty rather than failing; each entry
            // must be an object, since the loop casts it to JObject.
            if (json_dig_rewards != null)
            {
                foreach (JObject i in json_dig_rewards)
                {
                    dig_rewards.Add(new RewardItem(String(i, "name"), Int(i, "count"), Int(i, "is_higher_value")));
                }
            }
        }

        public class RewardItem
        {
            public string name;
            public int count;
            public int is_higher_value;
            public RewardItem(string str_name, int int_count, int int_value)
            {
                name = str_name;
                count = int_count;
                is_higher_value = int_value;
            }
        }
    }
}
