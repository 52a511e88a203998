/*
 * Reads the code field from a message's result object, the only value kept for a map purchase
 * reply.
 */
using Fish;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgTreasureHunterBuyMap : MsgBase
    {
        public int code;
        public MsgTreasureHunterBuyMap(JObject msgObj)
        {
            JObject result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
        }
    }
}
