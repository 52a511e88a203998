/*
 * Reads code, the accepted user's id and the union id from the result of an application accept
 * message.
 */
using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MsgUnionApplyAccept : MsgBase
    {
        public int code;
        public int acUserId;
        public int unionId;
        public MsgUnionApplyAccept(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
            acUserId = Int(result, "acUserId");
            unionId = Int(result, "unionId");
        }
    }
}
