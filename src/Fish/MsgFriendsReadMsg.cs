/*
 * Copies five flat header fields from "result": action, game and user ids, the code and desUserId.
 * Unlike the send and get-all replies, it reads no message body.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using System;
using Debug = UnityEngine.Debug;

namespace Fish
{
    public
        class MsgFriendsReadMsg : MsgBase
    {
        public int code;
        public int gameId;
        public int userId;
        public int desUserId;
        public string action;

        public MsgFriendsReadMsg(JObject obj)
        {
            JObject result = (JObject) obj["result"];
            action = String(result, "action", "");
            gameId = Int(result, "gameId", 0);
            userId = Int(result, "userId", 0);
            code = Int(result, "code", 0);
            desUserId = Int(result, "desUserId", 0);
        }
    }
}
