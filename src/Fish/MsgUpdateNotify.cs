/*
 * Collects the strings of result.changes into a list in array order; the changes array must be
 * present, since its Count is read directly.
 */
using System.Collections.Generic;
using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MsgUpdateNotify : MsgBase
    {
        public List<string> changes;
        public MsgUpdateNotify(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            var jarr = (JArray)result.GetValue("changes");
            changes = new List<string>();
            for (int i = 0; i < jarr.Count; ++i)
            {
                string change = (string)jarr[i];
                changes.Add(change);
            }
        }
    }
}
