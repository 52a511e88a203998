/*
 * Reads the single state integer from the result object of a MsgSuperVipTip message.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgSuperVipTip : MsgBase
    {
        public MsgSuperVipTip(JObject obj)
        {
            JObject result = Get<JObject>(obj, "result");
            state = Int(result, "state", 0);
        }

        public int state;
    }
}
