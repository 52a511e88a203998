/*
 * Reads only the event name from the reply's "result" object, defaulting to an empty string when
 * the key is missing.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgFiveStarPraise : MsgBase
    {
        public string eventName;
        
        public MsgFiveStarPraise(JObject msgObj)
        {
            var result = (JObject) msgObj["result"];
            eventName = String(result, "eventName", "");
        }
    }
}
