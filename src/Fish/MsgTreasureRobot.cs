/*
 * Unpacks a task message: action, game, task and timeLong values, a ranks map from numeric string
 * keys to a uid plus a per-key catch count table, and a reward map from names to counts. Both maps
 * stay empty when their key is absent from the result.
 */
using System;
using System.Collections.Generic;
using Fish;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgTreasureTask : MsgBase
    {
        public int gameId;
        public int taskId;
        public string action;
        public int timeLong;
        public Dictionary<int, Ranks> ranks = new Dictionary<int, Ranks>();
        public Dictionary<string, int> reward = new Dictionary<string, int>();

        public MsgTreasureTask(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            action = String(result, "action");
            gameId = Int(result, "gameId");
            taskId = Int(result, "taskId");
            timeLong = Int(result, "timeLong");

            if (result["ranks"] != null)
            {
                foreach (var value in (JObject)result.GetValue("ranks"))
                {
                    Ranks _ranks = new Ranks();
                    JObject json_ranks = (JObject)value.Value;
                    // Rank keys arrive as JSON property names, so they are parsed to int; a key
                    // such as "2" becomes 2, and a non-numeric key makes int.Parse throw.
                    int jsonkey = int.Parse(value.Key);
                    _ranks.uid = Int(json_ranks, "uid");

                    // Each rank entry must carry a catch object; each of its values is cast to
                    // int.
                    foreach (var value2 in (JObject)json_ranks.GetValue("catch"))
                    {
                        int s = (int)value2.Value;
                        _ranks.catchDic.Add(value2.Key, s);
                    }
                    ranks.Add(jsonkey, _ranks);
                }
            }

            if (result["reward"] != null)
            {
                foreach (var value in (JObject)result.GetValue("reward"))
                {
                    int r = (int)value.Value;
                    reward.Add(value.Key, r);
                }
            }
        }

        public class Ranks
        {
            public int uid;
            public Dictionary<string, int> catchDic = new Dictionary<string, int>();
        }
    }
}
