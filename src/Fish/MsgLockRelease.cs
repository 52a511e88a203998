/*
 * Reads the id of the seat whose fish lock is released from the result object.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgLockRelease : MsgBase
    {
        public MsgLockRelease(JObject obj)
        {
            JObject result = Get<JObject>(obj, "result");
            seatId = Int(result, "seatId", 0);
        }

        public int seatId;
    }
}
