/*
 * Copies userId, seatId, gameId and fishId from result into fields, with no nested data or checks.
 */
using Newtonsoft.Json.Linq;

namespace Fish 
{
    public class MsgHammerGet : MsgBase
    {
        public int userId;
        public int seatId;
        public int gameId;
        public int fishId;

        public MsgHammerGet(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            userId = Int(result, "userId");
            seatId = Int(result, "seatId");
            gameId = Int(result, "gameId");
            fishId = Int(result, "fishId");
        }
    }
} 
