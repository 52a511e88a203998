/*
 * Fills rewards only when activityId is "charge". For any other activity, only code and activityId
 * are set and the dictionary stays empty.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgActivityReward : MsgBase
    {
        public int code;

        public string activityId;

        public Dictionary<int, int> rewards = new Dictionary<int, int>();

        public MsgActivityReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code", 0);
            activityId = String(result, "activityId", "");
            if (activityId == "charge")
            {
                using (IEnumerator<KeyValuePair<string, JToken>> enumerator = ((JObject)result.GetValue("rwx")).GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<string, JToken> current = enumerator.Current;
                        string key = current.Key;
                        // Only keys starting with "item:" count. The key is split on the text ":1"
                        // and the segment after it is parsed as the item id. A key without ":1"
                        // throws IndexOutOfRangeException, and a non-numeric segment throws
                        // FormatException.
                        if (key.StartsWith("item:", System.StringComparison.Ordinal))
                        {
                            int key2 = int.Parse(key.Split(new string[1]
                            {
                                ":1"
                            }, System.StringSplitOptions.None)[1]);
                            int value = (int)current.Value;
                            // Dictionary.Add throws ArgumentException when two keys yield the same
                            // id.
                            rewards.Add(key2, value);
                        }
                    }
                    return;
                }
            }
        }
    }
}
