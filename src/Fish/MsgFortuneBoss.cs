/*
 * Copies five integer fields straight from the reply's "result" object. It uses the two-argument
 * Int overload, so missing keys get that overload's fallback rather than an explicit 0.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgFortuneBoss : MsgBase
    {
        public int value;
        public int type;
        public int level;
        public int gameId;
        public int maxValue;

        public MsgFortuneBoss(JObject obj)
        {
            JObject result =(JObject)obj["result"];
            value = Int(result, "value");
            type = Int(result, "type");
            level = Int(result, "level");
            gameId = Int(result, "gameId");
            maxValue = Int(result, "maxValue");
        }
    }
}
