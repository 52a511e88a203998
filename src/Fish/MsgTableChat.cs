/*
 * Reads a table chat message from "result": the game, the seat, an isFace flag and the text, each
 * with an explicit default.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgTableChat : MsgBase
    {
        public int gameId;
        public int seatId;

        public int isFace;
        public string msg;

        public MsgTableChat(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId", 0);
            seatId = Int(result, "seatId", 0);

            isFace = Int(result, "isFace", 0);
            msg = String(result, "msg", "");

        }
    }
}
