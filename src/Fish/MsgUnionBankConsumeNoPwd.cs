/*
 * Keeps only the code from the result of the no-password bank consume reply.
 */
using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MsgUnionBankConsumeNoPwd : MsgBase
    {
        public int code;
        public MsgUnionBankConsumeNoPwd(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
        }
    }
}
