/*
 * Parses the reply to using the lock skill: the reason, the seat and whether diamonds were spent.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgLockUse : MsgBase
    {
        public MsgLockUse(JObject obj)
        {
            JObject result = Get<JObject>(obj, "result");

            reason = Int(result, "reason", 0);
            seatId = Int(result, "seatId", 0);
            isUseDiamond = Bool(result, "useDmd", false);

            // The message key is read only on a nonzero reason; otherwise str stays null.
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
}
