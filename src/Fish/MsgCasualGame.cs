/*
 * Parses a super VIP reward response into a result code plus item rewards taken from the "rwx"
 * object and keyed by id.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Fish
{
    public class MsgSuperVipReward : MsgBase
    {
        public int code;

        public Dictionary<int, int> rewards;

        public MsgSuperVipReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code", 0);

            JObject rwx = (JObject)result.GetValue("rwx");
            rewards = new Dictionary<int, int>();

            foreach (KeyValuePair<string, JToken> kvp in rwx)
            {
                string key = kvp.Key;
                // Only keys that start with "item:" count. The text after the first ":1" becomes
                // the id and the token value becomes the count, and a repeated id makes Add throw.
                if (key.StartsWith("item:", StringComparison.Ordinal))
                {
                    string[] strArray = key.Split(new string[] { ":1" }, StringSplitOptions.None);
                    
                    int id = int.Parse(strArray[1]);
                    int num = (int)kvp.Value;
                    this.rewards.Add(id, num);
                }
            }
        }
    }
}
