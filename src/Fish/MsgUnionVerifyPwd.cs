/*
 * Keeps only the code from the result of a verify password reply.
 */
using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MsgUnionVerifyPwd : MsgBase
    {
        public int code;
        public MsgUnionVerifyPwd(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
        }
    }
}
