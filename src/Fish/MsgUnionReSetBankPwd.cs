/*
 * Keeps only the code from the result of a bank password reset reply.
 */
using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MsgUnionReSetBankPwd : MsgBase
    {
        public int code;
        public MsgUnionReSetBankPwd(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
        }
    }
}
