/*
 * Reads a score breakdown reply: besides action, code and userId, the catch, arena, treasure and
 * other objects of result are each copied into their own string-to-int dictionary, one entry per
 * property.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgHappyGetHappyScore : MsgBase
    {
        public string action;
        public int userId;
        public int code;
        public Dictionary<string, int> catchDict = new Dictionary<string, int>();
        public Dictionary<string, int> arenaDict = new Dictionary<string, int>();
        public Dictionary<string, int> treasureDict = new Dictionary<string, int>();
        public Dictionary<string, int> otherDict = new Dictionary<string, int>();

        public MsgHappyGetHappyScore(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            action = String(result, "action");
            code = Int(result, "code");
            userId = Int(result, "userId");

            JObject catchObj = (JObject)result.GetValue("catch");
            foreach (var item in catchObj)
            {
                // Values are parsed from their text with int.Parse, so a value that is not an
                // integer throws. Keys come from one JSON object, so Add never meets a duplicate
                // within a dictionary.
                catchDict.Add(item.Key, int.Parse(item.Value.ToString()));
            }

            JObject arenaObj = (JObject)result.GetValue("arena");
            foreach (var item in arenaObj)
            {
                arenaDict.Add(item.Key, int.Parse(item.Value.ToString()));
            }

            JObject treasureObj = (JObject)result.GetValue("treasure");
            foreach (var item in treasureObj)
            {
                treasureDict.Add(item.Key, int.Parse(item.Value.ToString()));
            }

            JObject otherObj = (JObject)result.GetValue("other");
            foreach (var item in otherObj)
            {
                otherDict.Add(item.Key, int.Parse(item.Value.ToString()));
            }
        }
    }
}
