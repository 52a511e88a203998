/*
 * Reads an egg level-up reply from "result", copying user, room, the return code, the reward flag
 * and which egg it applies to.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgChristmasEggLevelUp : MsgBase
    {
        public int userId;
        public int gameId;
        //返回码：0表示页面用数据，1表示成功，-1表示数据不合法，-2表示蛋等级已满级，-3表示材料不足，-4表示背包已满，-5表示蛋未满7天，-6表示未在凌晨12-1点之间，
        //-7表示活动已结束，-10表示其他错误
        public int code;
        public int reward;//1表示升级可获得积分奖励，0表示无奖励
        public int eggIndex;//蛋编号(1-6)

        public MsgChristmasEggLevelUp(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.userId = Int(result, "userId");
            this.gameId = Int(result, "gameId");
            this.code = Int(result, "code");
            this.reward = Int(result, "reward");
            this.eggIndex = Int(result, "eggIndex");
        } 
    }
}
