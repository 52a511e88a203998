/*
 * MsgHappyRandomRewards copies action, subAction, userId, mine_bonus, name, count and code from
 * result, with no nested data.
 */
using System;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgHappyRandomRewards : MsgBase
    {
        public string action;
        public string subAction;
        public int userId;
        public int mine_bonus;
        public string name;
        public int count;
        public int code;

        public MsgHappyRandomRewards(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            action = String(result, "action");
            subAction = String(result, "subAction");
            userId = Int(result, "userId");
            mine_bonus = Int(result, "mine_bonus");
            name = String(result, "name");
            count = Int(result, "count");
            code = Int(result, "code");
        }
    }
}
