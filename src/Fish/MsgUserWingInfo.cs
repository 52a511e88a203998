/*
 * Parses the wing info reply into two maps keyed by wing id, where each id is its JSON key minus
 * 10000. One map holds absolute expiry times and the other holds effect states.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class MsgUserWingInfo : MsgBase
    {
        public int code = 0;
        public Dictionary<int, long> wingExpire = new Dictionary<int, long>();
        public Dictionary<int, int> wingState = new Dictionary<int, int>();
        public MsgUserWingInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code", 0);
            JObject udata = (JObject)result.GetValue("udata");
            JObject wingsInfo = (JObject)udata.GetValue("wingsInfo");
            // Each remaining-time value is added to the current timestamp, so wingExpire holds
            // absolute times; e.g. key "10003" with value 3600 gives wing 3 an expiry of now +
            // 3600.
            long curTimestamp = Utils.GetTimeStamp();
            foreach (KeyValuePair<string, JToken> keyValue in wingsInfo)
            {
                int wingId = int.Parse(keyValue.Key) - 10000;
                long expire = curTimestamp + Int(wingsInfo, keyValue.Key, 0);
                wingExpire.Add(wingId, expire);
            }

            JObject stateObj = (JObject)udata.GetValue("wing_effect_state");
            foreach (KeyValuePair<string, JToken> keyValue in stateObj)
            {
                int wingId = int.Parse(keyValue.Key) - 10000;
                // The stored state is the server value plus one, so a server 0 becomes 1.
                int wingState = Int(stateObj, keyValue.Key, 0) + 1;
                this.wingState.Add(wingId, wingState);
            }
            // Any id in have_lock without a state gets state 1, the same as a server state of 0.
            // Ids that already have a state keep it.
            JArray haveLock = (JArray)udata.GetValue("have_lock");
            for (int i = 0; i < haveLock.Count; i++)
            {
                int wingId = (int)haveLock[i] - 10000;
                if (!wingState.ContainsKey(wingId))
                {
                    wingState.Add(wingId, 1);
                }
            }
        }
    }
}
