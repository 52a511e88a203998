/*
 * Reads the code and unionId of a union application reply from the message's result object.
 */
using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MsgUnionApply : MsgBase
    {
        public int code;
        public int unionId;
        public MsgUnionApply(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
            unionId = Int(result, "unionId");
        }
    }
}
