using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    /// <summary>
    /// Variant of the bank deposit reply; only the code is read.
    /// </summary>
    public class MsgUnionBankStoreNoPwd : MsgBase
    {
        public int code;
        public MsgUnionBankStoreNoPwd(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
        }
    }
}
