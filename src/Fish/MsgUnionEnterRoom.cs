/*
 * Reads the code and union id from the result of an enter room reply.
 */
using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MsgUnionEnterRoom : MsgBase
    {
        public int code;
        public int unionId;
        public MsgUnionEnterRoom(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
            unionId = Int(result, "unionId");
        }
    }
}
