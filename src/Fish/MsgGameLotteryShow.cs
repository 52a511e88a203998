/*
 * Parses the lottery-show reply, reading code, userId and gameId from result, with 0 passed as the
 * fallback for each.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgGameLotteryShow : MsgBase
    {
        public int code;
        public int userId;
        public int gameId;
        public MsgGameLotteryShow(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code", 0);
            userId = Int(result, "userId", 0);
            gameId = Int(result, "gameId", 0);
        }
    }
}
