/*
 * Reads the code and union id from the result of a set union signature reply.
 */
using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MsgUnionSetSignature : MsgBase
    {
        public int code;
        public int unionId;
        public MsgUnionSetSignature(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
            unionId = Int(result, "unionId");
        }
    }
}
