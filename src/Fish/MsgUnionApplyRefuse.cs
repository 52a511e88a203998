/*
 * Reads the union id, the refused user's id and the code from a refuse message's result object.
 */
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MsgUnionApplyRefuse : MsgBase
    {
        public int unionId;
        public int rfUserId;
        public int code;
        public MsgUnionApplyRefuse(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            unionId = Int(result, "unionId");
            rfUserId = Int(result, "rfUserId");
            code = Int(result, "code");
        }
    }
}
