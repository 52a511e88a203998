/*
 * Reads two fields from the reply's nested result object into public fields, using MsgBase's Bool
 * and Int helpers.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    // 甩脸页 (game:flap_your_face 的应答): 是否要弹出, 公告条数
    public class MsgFlapYourFace : MsgBase
    {
        public bool needFlapFace;
        public int noticeCount;

        public MsgFlapYourFace(JObject jobj)
        {
            JObject result = (JObject)jobj.GetValue("result");
            needFlapFace = Bool(result, "needFlapFace");
            noticeCount = Int(result, "noticeCount");
        }
    }
}
