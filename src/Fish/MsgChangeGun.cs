/*
 * Reads a gun-change event from "result": room, user, seat, reason and the id switched to.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{

    public class MsgChangeGun : MsgBase
    {
        public int gameId; //游戏房间
        public int userId;
        public int reason;
        public int seatId; //玩家座位
        public int crgId; //切换到
        public List<int> activeGuns;

        /// <summary>
        /// activeGuns is not assigned here, so it stays null after construction.
        /// </summary>
        public MsgChangeGun(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId");
            userId = Int(result, "userId");
            seatId = Int(result, "seatId");
            reason = Int(result, "reason");
            crgId = Int(result, "crgId");
        }
}
}
