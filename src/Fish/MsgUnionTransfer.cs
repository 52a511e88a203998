/*
 * Reads code, union id and the id of the destination user from a union transfer reply's result.
 */
using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MsgUnionTransfer : MsgBase
    {
        public int code;
        public int unionId;
        public int desUserId;
        public MsgUnionTransfer(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
            unionId = Int(result, "unionId");
            desUserId = Int(result, "desUserId");
        }
    }
}
