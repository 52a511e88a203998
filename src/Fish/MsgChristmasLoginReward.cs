/*
 * Reads a login reward reply from "result". It copies ids and code, then, only when code is 0,
 * turns the first "reward" entry's name into an item id mapped to its count.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgChristmasLoginReward : MsgBase
    {
        public int userId;
        public int gameId;
        public int code;
        public int actId;
        public Dictionary<int, int> rewards;

        public MsgChristmasLoginReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.userId = Int(result, "userId");
            this.gameId = Int(result, "gameId");
            this.code = Int(result, "code");
            this.actId = Int(result, "actId");
            this.rewards = new Dictionary<int, int>();
            // For a non-zero code, rewards stays an empty dictionary, never null.
            if (code != 0) return;
            JArray reward = (JArray)result.GetValue("reward");
            // Only index 0 is used. An empty array throws ArgumentOutOfRangeException here.
            JObject item = (JObject)reward[0];
            int count = Int(item, "count");
            string str = String(item, "name");
            // A name such as "item:13106" splits on ":1" into "item" and "3106", so itemId becomes
            // 3106.
            string[] vals = str.Split(new string[] { ":1" }, System.StringSplitOptions.None);
            int itemId = int.Parse(vals[1]);
            rewards.Add(itemId, count);
        }
    }
}
