/*
 * Reads a status code and the login_rewards array of a result, building each entry with the
 * RewardItem type of the dig reward message from the same name, count and is_higher_value keys.
 */
using System;
using System.Collections.Generic;
using Fish;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgTreasureLoginRewardInfo : MsgBase
    {
        public int code;
        public List<MsgTreasureHunterDigReward.RewardItem> login_rewards = new List<MsgTreasureHunterDigReward.RewardItem>();

        public MsgTreasureLoginRewardInfo(JObject msgObj)
        {
            JObject result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
            JArray json_dig_rewards = (JArray)result.GetValue("login_rewards");
            // A missing login_rewards array leaves login_rewards empty.
            if (json_dig_rewards != null)
            {
                foreach (JObject i in json_dig_rewards)
                {
                    login_rewards.Add(new MsgTreasureHunterDigReward.RewardItem(String(i, "name"), Int(i, "count"), Int(i, "is_higher_value")));
                }
            }
        }
    }
}
