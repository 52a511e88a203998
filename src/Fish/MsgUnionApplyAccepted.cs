/*
 * Reads only unionId from the result; code is declared but left at its default of 0.
 */
using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MsgUnionApplyAccepted : MsgBase
    {
        public int code;
        public int unionId;
        public MsgUnionApplyAccepted(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            unionId = Int(result, "unionId");
        }
    }
}
