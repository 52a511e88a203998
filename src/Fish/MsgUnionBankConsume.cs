/*
 * Keeps only the code from the result of a union bank consume reply.
 */
using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MsgUnionBankConsume : MsgBase
    {
        public int code;
        public MsgUnionBankConsume(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
        }
    }
}
