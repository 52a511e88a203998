/*
 * Reads a table emote message between two seats: game and emote ids, sender and target seats, a
 * result code, a text key, and the fromCharm/toCharm and fromAdd/toAdd values for both seats.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{

    public class MsgTableSmile : MsgBase
    {
        
        public int gameId;
        public int smileId;
        public int seatId;
        public int toSeatId;
        public int code;
        public string str;
        public int fromCharm;
        public int toCharm;
        public int fromAdd;
        public int toAdd;
        public MsgTableSmile(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId", 0);
            smileId = Int(result, "smileId", 0);
            seatId = Int(result, "seatId", 0);
            toSeatId = Int(result, "toSeatId", 0);
            code = Int(result, "code", 0);
            // The str field is filled from the msg_key entry, not from a key named str.
            str = String(result, "msg_key", "");
            fromCharm = Int(result, "fromCharm", 0);
            toCharm = Int(result, "toCharm", 0);
            fromAdd = Int(result, "fromAdd", 0);
            toAdd = Int(result, "toAdd", 0);
        }
    }
}
