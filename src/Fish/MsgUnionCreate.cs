/*
 * Reads the code and the id of the new union from a create reply's result.
 */
using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MsgUnionCreate : MsgBase
    {
        public int code;
        public int unionId;
        public MsgUnionCreate(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
            unionId = Int(result, "unionId");
        }
    }
}
