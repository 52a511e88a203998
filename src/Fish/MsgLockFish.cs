/*
 * Reads which seat has locked onto which fish id from a lock notice's result object.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgLockFish : MsgBase
    {
        public MsgLockFish(JObject obj)
        {
            JObject result = Get<JObject>(obj, "result");
            seatId = Int(result, "seatId", 0);
            fId = Int(result, "fId", 0);
        }

        public int seatId;
        public int fId;
    }
}
