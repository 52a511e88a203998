/*
 * Copies gameId, the remaining ball count and the remaining purchase count from the result object
 * of a purchase reply; nothing else is read.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    
    public class MsgBallinkoProBuyResult : MsgBase
    {
        public int gameId;
        public int remain_count;
        public int remain_buy_count;
        public MsgBallinkoProBuyResult(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId");
            remain_count = Int(result, "remain_count");
            remain_buy_count = Int(result, "remain_buy_count");
        }
    }
}
