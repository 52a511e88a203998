/*
 * Reads one honour message: an event type and the name, artifact and msgText strings from
 * "result", with 0 or empty defaults.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgTravelFiahHonours : MsgBase
    {
        public int eventType;
        public string name;
        public string artifact;
        public string msgText;

        public MsgTravelFiahHonours(JObject msgObj) : base()
        {
            JObject result = (JObject)msgObj.GetValue("result");
            eventType = Int(result, "eventType", 0);
            name = String(result,"name","");
            artifact = String(result,"artifact","");
            msgText = String(result,"msgText","");
        }
    }
}
