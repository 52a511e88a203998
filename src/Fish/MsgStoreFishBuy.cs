/*
 * Parses a store purchase reply: the result code, the product id, the granted contents and an
 * optional artifact bonus. It also builds a table from codes to localized messages. content2 is
 * optional; when it is present, every property goes into the content2 dictionary, and chip is also
 * copied out on its own.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgStoreFishBuy : MsgBase
    {
        public MsgStoreFishBuy(JObject obj)
        {
            JObject result = Get<JObject>(obj, "result");
            code = Int(result, "code", 0);
            prodId = String(result, "prodId", "");
            content2 = new Dictionary<string, int>();
            // A content2 value that is not an object fails this cast. An absent one gives null,
            // which leaves content2 empty and chip at 0.
            JObject content = (JObject)result.GetValue("content2");
            if (content != null)
            {
                if (content["chip"] != null)
                {
                    chip = Int(content, "chip", 0);
                }
                foreach (JProperty jpro in content.Properties())
                {
                    // Each value must be an integer, and chip appears both here and in the chip
                    // field.
                    content2.Add(jpro.Name, (int)jpro.Value);
                }
            }

            // The table is rebuilt for every reply and covers codes 0 through 8; other codes have
            // no entry.
            errorInfo = new Dictionary<int, string>();
            errorInfo.Add(0, Config.Str("string_chenggonghuanqudaoju"));
            errorInfo.Add(1, Config.Str("string_shangpinbucunzai"));
            errorInfo.Add(2, Config.Str("string_shangpinbuzhichihuanqu"));
            errorInfo.Add(3, Config.Str("string_nindexunzhangbuzu"));
            errorInfo.Add(4, Config.Str("string_qitacuowu"));
            errorInfo.Add(5, Config.Str("string_yijinghuanquguogaidaojule"));
            errorInfo.Add(6, Config.Str("string_bumanzuhuanqutiaojian"));
            errorInfo.Add(7, Config.Str("string_daojubeiqiangguang"));
            errorInfo.Add(8, Config.Str("string_daojubeiqiangguang2"));

            if (result["artifact_addition"] != null)
            {
                JObject item = Get<JObject>(result, "artifact_addition");
                // Created only when itemId exists, and ratio is then cast with no default.
                if (item["itemId"] != null)
                {
                    artifactAddition = new MsgArtifactAddition();
                    artifactAddition.itemId = Config.GetItemId((string)item["itemId"]);
                    artifactAddition.ratio = (int)item["ratio"];
                }
            }
        }

        public int code;
        public string prodId;
        public int chip;
        public Dictionary<int, string> errorInfo;
        public Dictionary<string, int> content2;
        public MsgArtifactAddition artifactAddition;
    }
}
