/*
 * Parses a summon reply: the reason, the seat, the group id and whether diamonds were spent.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgSummon : MsgBase
    {
        public MsgSummon(JObject obj) 
        {
            JObject result = Get<JObject>(obj, "result");
            reason = Int(result, "reason", 0);
            seatId = Int(result, "seatId", 0);
            groupId = String(result, "groupId", "");
            isUseDiamond = Bool(result, "useDmd", false);

            // Only a nonzero reason reads the message key; with reason zero, str stays null.
            if (reason != 0)
            {
                str = String(result, "msg_key", "");
            }
        }

        public int reason;
        public int seatId;
        public string groupId;
        public string str;
		public bool isUseDiamond;
    }
}
