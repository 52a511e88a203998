using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    /// <summary>
    /// Bank deposit reply; only the result code is read.
    /// </summary>
    public class MsgUnionBankStore : MsgBase
    {
        public int code;
        public MsgUnionBankStore(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
        }
    }
}
