/*
 * Reads the single code field from the result object of an artifact upgrade reply; result must be
 * present.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// 神器升级
    /// </summary>
    public class MsgArtifactUse : MsgBase
    {
        public int code;

        public MsgArtifactUse(JObject jobj)
        {
            JObject result = (JObject)jobj.GetValue("result");
            code = Int(result, "code");
        }
    }
}
