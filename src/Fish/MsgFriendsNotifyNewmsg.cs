/*
 * Parses a notice of one new friend message. Header fields and fromUserId come from "result", and
 * the single "result.msg" object becomes a Msg instance.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgFriendsNotifyNewmsg : MsgBase
    {
        public int code;
        public int gameId;
        public int userId;
        public int fromUserId;
        public string action;
        public Msg msg;

        public MsgFriendsNotifyNewmsg(JObject obj)
        {
            JObject result = (JObject) obj["result"];
            action = String(result, "action", "");
            gameId = Int(result, "gameId", 0);
            userId = Int(result, "userId", 0);
            code = Int(result, "code", 0);
            fromUserId = Int(result, "fromUserId", 0);
            // "msg" is read as one object, not an array, and msg is always created, so it is
            // non-null after construction.
            JObject cmsg = (JObject) result["msg"];
            msg = new Msg();
            msg.src = Int(cmsg, "src", 0);
            msg.dest = Int(cmsg, "dest", 0);
            msg.timestamp = Int(cmsg, "timestamp", 0);
            msg.isFace = Int(cmsg, "isFace", 0);
            msg.msg = String(cmsg, "msg", "");
        }

        /// <summary>
        /// Same shape as MsgFriendsGetAllMsg.Msgs but declared separately, so the two types are not
        /// interchangeable.
        /// </summary>
        public class Msg
        {
            public int src;
            public int dest;
            public string msg;
            public int timestamp;
            public int isFace;
        }
    }
}
