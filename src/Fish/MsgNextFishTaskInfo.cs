/*
 * Reads the next task's state. Header fields come from "result"; id, progress, state, total,
 * reward multiple and the final-task flag come from "result.res". Each falls back to 0 or false
 * when its key is missing.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgNextFishTaskInfo : MsgBase
    {
        public int code;
        public int userId;
        public int gameId;
        public int id;
        public int progress;
        public int state;
        public int total;
        public int rewardMutiple;
        public bool isFinalTask;

        public MsgNextFishTaskInfo(JObject obj)
        {
            JObject result = (JObject) obj["result"];
            userId = Int(result, "userId", 0);
            gameId = Int(result, "gameId", 0);
            code = Int(result, "code", 0);
            JObject res = (JObject) result["res"];
            id = Int(res, "id", 0);
            progress = Int(res, "progress", 0);
            state = Int(res, "state", 0);
            total = Int(res, "total", 0);
            rewardMutiple = Int(res, "rewardMutiple", 0);
            isFinalTask = Bool(res, "isFinalTask", false);
        }
    }
}
