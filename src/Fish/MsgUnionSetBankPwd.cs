/*
 * Keeps only the code from the result of a set bank password reply.
 */
using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MsgUnionSetBankPwd : MsgBase
    {
        public int code;
        public MsgUnionSetBankPwd(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
        }
    }
}
