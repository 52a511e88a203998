/*
 * Two server replies, each parsed from the message's result object: a result code for the weekly
 * member reward, and the user id plus the auto-fire end time for the monthly card.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// 周会员鱼雷奖励
    /// </summary>
    public class WeekMemReward : MsgBase
    {
        public int code = -1;

        public WeekMemReward(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
        }
    }

    /// <summary>
    /// 月卡自动开炮
    /// </summary>
    public class MonthMemReward : MsgBase
    {
        public int userId;
        public int auto_fire_end_ts;       //时间戳，到了之后取消自动开炮, 单位秒

        public MonthMemReward(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            userId = Int(result, "userId");
            auto_fire_end_ts = Int(result, "auto_fire_end_ts");
        }
    }
}
