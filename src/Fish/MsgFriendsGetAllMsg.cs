/*
 * Parses a friend-conversation reply. Header fields come from "result", and every element of
 * "result.msgs" becomes a Msgs record, kept in array order.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Fish
{
    public class MsgFriendsGetAllMsg : MsgBase
    {
        public int code;
        public int gameId;
        public int userId;
        public int desUserId;
        public string action;
        public List<Msgs> msgs = new List<Msgs>();

        public MsgFriendsGetAllMsg(JObject obj)
        {
            JObject result = (JObject) obj["result"];
            action = String(result, "action", "");
            gameId = Int(result, "gameId", 0);
            userId = Int(result, "userId", 0);
            code = Int(result, "code", 0);
            desUserId = Int(result, "desUserId", 0);
            // The array is required: without "msgs", cmsg is null and the Count access throws,
            // while an empty array just leaves msgs empty.
            JArray cmsg = (JArray) result["msgs"];
            for (int i = 0; i < cmsg.Count; i++)
            {
                JObject message = (JObject) cmsg[i];
                Msgs item = new Msgs();
                item.src = Int(message, "src", 0);
                item.dest = Int(message, "dest", 0);
                item.timestamp = Int(message, "timestamp", 0);
                item.isFace = Int(message, "isFace", 0);
                item.msg = String(message, "msg", "");
                msgs.Add(item);
            }
        }

        /// <summary>
        /// Plain holder for one message; each field falls back to 0 or the empty string when its
        /// key is missing.
        /// </summary>
        public class Msgs
        {
            public int src;
            public int dest;
            public string msg;
            public int timestamp;
            public int isFace;
        }
    }
}
