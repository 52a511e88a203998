/*
 * Reads only code and gameId from the result object of an item-use reply; no other field is
 * parsed.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// 术道神器部分
    /// </summary>
    public class MsgBatteryItemUse : MsgBase
    {
        public int code;
        public int gameId; //术道项目id,参照1000	术道活动
        public MsgBatteryItemUse(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code=Int(result, "code");
            gameId = Int(result, "gameId");
        }
    }
}
