/*
 * Reads a remaining-count reply from "result", copying seat, user, room, the return code and the
 * number of tries left.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgGetBossSlotLeftTimes : MsgBase
    {
        public int seatId;
        public int userId;
        public int gameId;
        public int code;
        public int leftTimes;//剩余次数
        public MsgGetBossSlotLeftTimes(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.seatId = Int(result, "seatId");
            this.userId = Int(result, "userId");
            this.gameId = Int(result, "gameId");
            this.leftTimes = Int(result, "leftTimes");
            this.code = Int(result, "code");
        }

    }
}
