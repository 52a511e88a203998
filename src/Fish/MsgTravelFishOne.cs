/*
 * Parses the result of a single travel: a code, gain, star, unlock and max-star flags, the event's
 * image and text, and a foods map from name to count.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgTravelFishOne : MsgBase
    {
        public int code;
        public int gain;
        public int star;
        public int isUnlockMap;
        public int isMaxStar;
        public int eventType;
        public string png;
        public string text;
        public Dictionary<string, int> foods;

        public MsgTravelFishOne(JObject msgObj) : base()
        {
            JObject result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code", 0);
            gain = Int(result, "gain", 0);
            star = Int(result, "star", 0);
            isUnlockMap = Int(result, "isUnlockMap", 0);
            isMaxStar = Int(result, "isMaxStar", 0);
            eventType = Int(result, "eventType", 0);
            png = String(result, "png", "");
            text = String(result, "text", "");

            JObject fooddata = (JObject)result.GetValue("foods");
            foods = new Dictionary<string, int>();
            foreach (KeyValuePair<string, JToken> kvp in fooddata)
            {
                // foods must be present. Each value is turned into a string and then parsed, so 5
                // becomes "5" and then 5, while 2.5 or plain text throws FormatException.
                foods.Add(kvp.Key, int.Parse(kvp.Value + ""));
            }
        }
    }
}
