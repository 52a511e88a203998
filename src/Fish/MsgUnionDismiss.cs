/*
 * Reads code, union id and the id of the dismissing user from a dismiss reply's result object.
 */
using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MsgUnionDismiss : MsgBase
    {
        public int code;
        public int unionId;
        public int dismissUserId;
        public MsgUnionDismiss(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
            unionId = Int(result, "unionId");
            dismissUserId = Int(result, "dismissUserId");
        }
    }
}
