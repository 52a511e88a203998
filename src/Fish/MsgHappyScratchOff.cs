/*
 * Copies action, subAction, mine_bonus, userId, code, remain and bonus from result into fields,
 * with no nested data.
 */
using System;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgHappyScratchOff : MsgBase
    {
        public string action;
        public string subAction;
        public int mine_bonus;
        public int userId;
        public int code;
        public int remain;
        public int bonus;

        public MsgHappyScratchOff(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            action = String(result, "action");
            subAction = String(result, "subAction");
            userId = Int(result, "userId");
            mine_bonus = Int(result, "mine_bonus");
            code = Int(result, "code");
            remain = Int(result, "remain");
            bonus = Int(result, "bonus");
        }
    }
}
