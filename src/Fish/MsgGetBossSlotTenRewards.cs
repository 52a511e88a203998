/*
 * Reads a ten-draw slot reply from "result". It copies code and res.leftTimes, then maps each
 * res.rewards entry to an item id and count, using the same name rules and artifact range as the
 * single draw. Results go into two lists, so repeated ids are all kept.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgGetBossSlotTenRewards  : MsgBase
    {
        public int userId;
        public int gameId;
        public int code;
        public int leftTimes;//剩余次数
        public bool isArtifact;//是否有神器
        /// <summary>
        /// rewardIds and rewardCounts are parallel: index i of each describes the same reward, in
        /// array order.
        /// </summary>
        public List<int> rewardIds = new List<int>();
        public List<int> rewardCounts = new List<int>();

        public MsgGetBossSlotTenRewards(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.userId = Int(result, "userId");
            this.gameId = Int(result, "gameId");
            this.code = Int(result, "code");
            JObject res = (JObject)result.GetValue("res");
            this.leftTimes = Int(res, "leftTimes");
            // The key is plural "rewards" here, unlike "reward" in the single-draw reply.
            JArray reward = (JArray)res.GetValue("rewards");
            for (int i = 0; i < reward.Count; i++)
            {
                JObject item = (JObject)reward[i];
                int count = Int(item, "count");
                int itemId = 0;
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
                    // A name such as "item:13106" splits on ":1" into "item" and "3106", giving
                    // 3106. A name without ":1" throws IndexOutOfRangeException.
                    itemId = int.Parse(String(item, "name","").Split(new string[] { ":1" }, System.StringSplitOptions.None)[1]);
                    // Ids from 3179 to 3183 inclusive set isArtifact, and nothing later clears it.
                    if (itemId >= 3179 && itemId <= 3183) { this.isArtifact = true; }
                }
                this.rewardIds.Add(itemId);
                this.rewardCounts.Add(count);
            }
        }
    }
}
