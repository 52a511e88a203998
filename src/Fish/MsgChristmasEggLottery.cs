/*
 * Reads an egg draw reply from "result": user, room, the return code, the egg slot in eggIndex and
 * the resulting egg's id in eggId.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgChristmasEggLottery : MsgBase
    {
        public int userId;
        public int gameId;
        //返回码：0表示页面用数据，1表示成功，-1表示数据不合法，-2表示1级蛋孵化中未达到7天，-3表示已孵化出高级蛋，
        //-4表示最高级蛋未成熟，超过最高等级，-5表示生蛋积分不足，-6表示未在凌晨12-1点之间，
        //-7表示活动已结束，-10表示其他错误
        public int code;
        public int eggIndex;
        public int eggId;

        public MsgChristmasEggLottery(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.userId = Int(result, "userId");
            this.gameId = Int(result, "gameId");
            this.code = Int(result, "code");
            this.eggIndex = Int(result, "eggIndex");
            this.eggId = Int(result, "eggId");
        }
    }
}
