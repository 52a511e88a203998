/*
 * Reads the code and union id from the result of a union quit reply.
 */
using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MsgUnionQuit : MsgBase
    {
        public int code;
        public int unionId;
        public MsgUnionQuit(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
            unionId = Int(result, "unionId");
        }
    }
}
