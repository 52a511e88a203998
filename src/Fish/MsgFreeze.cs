/*
 * Parses the result object of a freeze reply and a freeze-release notice into plain fields.
 * MsgFreeze reads the seat, diamond use and frozen time, and copies the message key only on a
 * nonzero reason. MsgFreezeRelease keeps just the release time.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgFreeze : MsgBase
    {
        public MsgFreeze(JObject obj) 
        {
            JObject result = Get<JObject>(obj, "result");
            reason = Int(result, "reason", 0);
            seatId = Int(result, "seatId", 0);
            isUseDiamond = Bool(result, "useDmd", false);
            frozenTime = Double(result, "frozenTime", 0);

            // A zero reason leaves str null.
            if (reason != 0)
            {
                str = String(result, "msg_key", "");
            }
        }

        public int reason;
        public int seatId;
        public double frozenTime;
        public string str;
		public bool isUseDiamond;
    }

    public class MsgFreezeRelease : MsgBase
    {
        public MsgFreezeRelease(JObject obj)
        {
            JObject result = Get<JObject>(obj, "result");
            releaseTime = Double(result, "releaseTime", 0);
        }

        public double releaseTime;
    }
}
