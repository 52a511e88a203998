/*
 * Reads a task-reward reply and reduces its "res" array to a single reward id and count. Every
 * entry overwrites both fields, so the last entry in the array decides the result.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using System;

namespace Fish
{
    public class MsgFishTaskReward : MsgBase
    {
        public int code;
        public int userId;
        public int gameId;
        public int rewardId;
        public int rewardNum;

        public MsgFishTaskReward(JObject obj)
        {
            JObject result = (JObject) obj["result"];
            userId = Int(result, "userId", 0);
            gameId = Int(result, "gameId", 0);
            code = Int(result, "code", 0);

            JArray res = (JArray) result["res"];
            for (int i = 0; i < res.Count; i++)
            {
                JObject item = (JObject) res[i];
                string name = String(item, "name", "");
                // Two fixed names map to fixed ids. Any other name is split on ":1" and element 1
                // of the split is parsed as the id; for example "item:1234" splits into "item" and
                // "234", giving 234.
                if (name.Equals("user:diamond"))
                {
                    rewardId = 102;
                    rewardNum = Int(item, "count", 0);
                }
                else if (name.Equals("user:chip"))
                {
                    rewardId = 101;
                    rewardNum = Int(item, "count", 0);
                }
                else
                {
                    rewardId = int.Parse(name.Split(new string[] {":1"}, StringSplitOptions.None)[1]);
                    rewardNum = Int(item, "count", 0);
                }
            }
        }
    }
}
