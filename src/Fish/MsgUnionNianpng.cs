/*
 * Reads the reason and the seat id from a horn summon reply; unlike MsgSummon, it keeps no message
 * key.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgUnionHornSummon : MsgBase
    {
        public MsgUnionHornSummon(JObject obj)
        {
            JObject result = Get<JObject>(obj, "result");
            reason = Int(result, "reason", 0);
            seatId = Int(result, "seatId", 0);
        }

        public int reason;
        public int seatId;
    }
}
