/*
 * Parses the three Nbomb messages: the begin reply, the fire position and the explosion result.
 * Each one reads the result object. Begin keeps the message key only on a nonzero reason, fire
 * takes its coordinates from a two-element loc array, and explode maps caught fish ids to their
 * gains.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class MsgNbombBegin : MsgBase
    {
        public MsgNbombBegin(JObject obj)
        {
            JObject result = Get<JObject>(obj, "result");
            reason = Int(result, "reason", 0);
            seatId = Int(result, "seatId", 0);
            isUseDiamond = Bool(result, "useDmd", false);
            // A zero reason leaves str null.
            if (reason != 0)
            {
                str = String(result, "msg_key", "");
            }
        }

        public int reason;
        public int seatId;
        public string str;
        public bool isUseDiamond;
    }

    public class MsgNbombFire : MsgBase
    {
        public MsgNbombFire(JObject obj) 
        {
            JObject result = Get<JObject>(obj, "result");
            seatId = Int(result, "seatId", 0);
            JArray loc = Get<JArray>(result, "loc");
            // loc must hold at least two numbers, read as x and then y.
            x = (float)loc[0];
            y = (float)loc[1];
        }

        public int seatId;
        public int win;
        public float x;
        public float y;
        public Dictionary<int, int> items = new Dictionary<int, int>();
    }

    public class MsgNbombExplode : MsgBase
    {
        public MsgNbombExplode(JObject obj)
        {
            JObject result = Get<JObject>(obj, "result");
            seatId = Int(result, "seatId", 0);
            win = Int(result, "win", 0);

            JObject catched = Get<JObject>(result, "catched");
            // Returning here leaves items empty, while seatId and win are already set.
            if (catched == null) return;
            foreach (KeyValuePair<string, JToken> kvp in catched)
            {
                // Both the property name and the value text are parsed as integers, so each must
                // be numeric. For example, {"12":300} yields items[12] = 300.
                int fId = int.Parse(kvp.Key);
                int fGain = int.Parse(kvp.Value.ToString());
                items.Add(fId, fGain);
            }
        }

        public int seatId;
        public int win;
        public float x;
        public float y;
        public Dictionary<int, int> items = new Dictionary<int, int>();
    }
}
