/*
 * Reads free-coin status from "result.res". It takes the "current" counter of the "wheel" and
 * "dice" objects, plus the seconds left and the base chip gain.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgFreeCoinGetInfo : MsgBase
    {
        public int rouletteCounter;
        public int diceCounter;
        public int freeCoinCounter;
        public int freeCoinGain;

        public MsgFreeCoinGetInfo(JObject obj)
        {
            // Both levels are cast directly, so "result" and "res" must be JSON objects here.
            JObject res = (JObject) ((JObject) obj["result"])["res"];
            JObject wheel = (JObject) res["wheel"];
            rouletteCounter = Int(wheel, "current");

            JObject dice = (JObject) res["dice"];
            diceCounter = Int(dice, "current");

            freeCoinCounter = Int(res, "left_seconds");
            freeCoinGain = Int(res, "baseChip");
        }
    }
}
