/*
 * Parses a sign-in status update: the check-in flag, the day count, three lists read element by
 * element from the especial, count and items arrays, and a name-to-integer map from the doubles
 * object. Each array must be present, because its Count is read without a null check.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgSiginUpdate : MsgBase
    {
        public MsgSiginUpdate(JObject obj)
        {
            JObject result = Get<JObject>(obj, "result");

            isCheckined = Int(result, "isCheckined", 0);
            days = Int(result, "days", 0);
            especial = new List<int>();
            JArray item1 = Get<JArray>(result, "especial");
            for (int i = 0; i < item1.Count; ++i)
            {
                int v = (int)item1[i];
                especial.Add(v);
            }

            count = new List<int>();
            JArray item2 = Get<JArray>(result, "count");
            for (int i = 0; i < item2.Count; ++i)
            {
                int v = (int)item2[i];
                count.Add(v);
            }

            items = new List<string>();
            JArray item3 = Get<JArray>(result, "items");
            for (int i = 0; i < item3.Count; ++i)
            {
                JObject jobj = (JObject)item3[i];
                // Only the kindId of each item object is kept, with an empty string passed as the
                // default.
                items.Add(String(jobj, "kindId", ""));
            }
            // doubles must be a JSON object. Its children are properties, and each value is cast
            // to int and keyed by the property name.
            foreach (JProperty jpro in (IEnumerable<JToken>)result.GetValue("doubles"))
            {
                doubles.Add(jpro.Name, (int)jpro.Value);
            }
        }

        public int isCheckined;
        public int days;
        public int code;
        public List<int> especial;
        public List<int> count;
        public List<string> items;
        public Dictionary<string, int> doubles = new Dictionary<string, int>();
    }
}
