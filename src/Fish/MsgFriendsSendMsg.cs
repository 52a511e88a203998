/*
 * Parses the reply to sending a friend message. Header fields and desUserId come from "result",
 * and "result.msg" becomes a Msg that also carries rmTimestamp.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Fish
{
    public class MsgFriendsSendMsg : MsgBase
    {
        public int code;
        public int gameId;
        public int userId;
        public int desUserId;
        public string action;
        public Msg msg;

        public MsgFriendsSendMsg(JObject obj)
        {
            JObject result = (JObject) obj["result"];
            action = String(result, "action", "");
            gameId = Int(result, "gameId", 0);
            userId = Int(result, "userId", 0);
            code = Int(result, "code", 0);
            desUserId = Int(result, "desUserId", 0);
            JObject cmsg = (JObject) result["msg"];
            // msg is always created, so it is non-null after construction.
            msg = new Msg();
            msg.src = Int(cmsg, "src", 0);
            msg.dest = Int(cmsg, "dest", 0);
            msg.timestamp = Int(cmsg, "timestamp", 0);
            msg.isFace =  Int(cmsg, "isFace", 0);
            msg.msg = String(cmsg, "msg", "");
            msg.rmTimestamp = Int(cmsg, "rmTimestamp", 0);
        }

        /// <summary>
        /// Differs from the other nested Msg types only by rmTimestamp, which only this reply
        /// reads.
        /// </summary>
        public class Msg
        {
            public int src;
            public int dest;
            public string msg;
            public int timestamp;
            public int isFace;
            public int rmTimestamp;
        }
    }
}
