/*
 * Keeps only the code from the result of a close password reply.
 */
using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MsgUnionClosePwd : MsgBase
    {
        public int code;
        public MsgUnionClosePwd(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
        }
    }
}
