/*
 * Reads a single slot reward reply from "result". It copies code, then leftTimes and rewardId from
 * "res", and turns each element of res.reward into an item id mapped to its count. It also sets
 * isArtifact when any id falls in a fixed range.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgGetBossSlotRewards : MsgBase
    {
        public int userId;
        public int gameId;
        public int code;
        public bool isArtifact;//是否有神器
        public GetBossSlotRewardsRes res = new GetBossSlotRewardsRes();
        public Dictionary<int, int> rewards = new Dictionary<int, int>();

        public MsgGetBossSlotRewards(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.userId = Int(result, "userId");
            this.gameId = Int(result, "gameId");
            this.code = Int(result, "code");
            // "res" and its "reward" array must both be present. Neither is null-checked, whatever
            // code says.
            JObject res = (JObject)result.GetValue("res");
            this.res.leftTimes = Int(res, "leftTimes");
            this.res.rewardId = Int(res, "rewardId");
            JArray reward = (JArray)res.GetValue("reward");
            for (int i = 0; i < reward.Count; i++)
            {
                JObject item = (JObject)reward[i];
                int count = Int(item, "count");
                int itemId = 0;
                // Chip maps to 101 and diamond to 102. Every other name goes through the ":1"
                // split below.
                if (String(item, "name","").Equals("user:chip"))
                {
                    itemId = 101;
                }
                else if (String(item, "name", "").Equals("user:diamond"))
                {
                    itemId = 102;
                }
                else
                {
                    // A name such as "item:13180" splits on ":1" into "item" and "3180", giving
                    // 3180.
                    itemId = int.Parse(String(item, "name","").Split(new string[] { ":1" },System.StringSplitOptions.None)[1]);
                    // Ids from 3179 to 3183 inclusive set isArtifact. It is never reset, so one
                    // match in any entry is enough.
                    if (itemId >= 3179 && itemId <= 3183) { this.isArtifact = true; }
                }
                // Dictionary.Add throws ArgumentException if two entries yield the same item id.
                this.rewards.Add(itemId, count);
            }
        }
        public class GetBossSlotRewardsRes
        {
            public int leftTimes;
            public int rewardId;
        }
    }
}
