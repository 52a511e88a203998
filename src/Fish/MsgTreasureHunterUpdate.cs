/*
 * Keeps the activity_info token of the result as raw JSON, leaving its parsing to whoever reads
 * activity_info.
 */
using Fish;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgTreasureHunterUpdate : MsgBase
    {
        public JToken activity_info;
        public MsgTreasureHunterUpdate(JObject msgObj)
        {
            JObject result = (JObject)msgObj.GetValue("result");
            activity_info = result.GetValue("activity_info");
        }
    }
}
