/*
 * Copies six flat fields from the reply's "result" object: action, game and user ids, two counters
 * and the code. Each falls back to 0 or "" when its key is missing.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Fish
{
    public class MsgFriendsOpen : MsgBase
    {
        public string action;
        public int gameId;
        public int userId;
        public int newApplicants;
        public int newInfo;
        public int code;

        public MsgFriendsOpen(JObject obj)
        {
            JObject result = (JObject) obj["result"];
            action = String(result, "action", "");
            gameId = Int(result, "gameId", 0);
            userId = Int(result, "userId", 0);
            newApplicants = Int(result, "newApplicants", 0);
            newInfo = Int(result, "newInfo", 0);
            code = Int(result, "code", 0);
        }
    }
}
