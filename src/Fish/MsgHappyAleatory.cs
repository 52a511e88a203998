/*
 * Copies eight scalar values (action, mine_bonus, code, cathectic, allCathectic, use, gameId,
 * remain) from result into public fields, with no nested data.
 */
using System;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgHappyAleatory : MsgBase
    {
        public string action;
        public int mine_bonus;
        public int cathectic;
        public int allCathectic;
        public int code;
        public int gameId;
        public int use;
        public int remain;

        public MsgHappyAleatory(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            action = String(result, "action");
            mine_bonus = Int(result, "mine_bonus");
            code = Int(result, "code");
            cathectic = Int(result, "cathectic");
            allCathectic = Int(result, "allCathectic");
            use = Int(result, "use");
            gameId = Int(result, "gameId");
            remain = Int(result, "remain");
        }
    }
}
