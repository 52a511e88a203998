/*
 * Defines MsgBossWarning, a message whose constructor ignores its JSON payload.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgBossWarning : MsgBase
    {
        public MsgBossWarning(JObject obj)
        {

        }
    }
}
