/*
 * Reads an emoji chat event from "result", copying the room id, the sender's seat and the emoji
 * key held in msg, as in the sample shown.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgChatEmoji : MsgBase
    {
        public int gameId;
        public int seatId;
        public string msg;
        //{"action":"null","args":[{"gameId":245,"msg":"prop_clap","seatId":1}],"result":{"gameId":245,"msg":"prop_clap","seatId":1}}
        public MsgChatEmoji(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.gameId = Int(result, "gameId");
            this.seatId = Int(result, "seatId");
            this.msg = String(result, "msg");
        }
    }
}
