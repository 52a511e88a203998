/*
 * Reads the game id and the result code from the end notice's result object.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgSmallNianEnd : MsgBase
    {
        public MsgSmallNianEnd(JObject obj)
        {
            JObject result = Get<JObject>(obj, "result");
            gameId = Int(result, "gameId", 0);
            code = Int(result, "code", 0);
        }

        public int gameId;
        public int code;
    }
}
