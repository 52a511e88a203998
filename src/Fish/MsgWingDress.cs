/*
 * Parses a wing dress reply into code, userId and wingId. The JSON key is spelled wingID, and
 * userId is read as a long.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgWingDress : MsgBase
    {
        public int code = 0;
        public long userId = 0;
        public int wingId = 0;
        public MsgWingDress(JObject msgObj)
        {
            JObject result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code", 0);
            userId = Long(result, "userId", 0);
            wingId = Int(result, "wingID", 0);
        }
    }
}
