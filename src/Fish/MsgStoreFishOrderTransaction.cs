/*
 * Parses a store order reply into the code, the order id and the product id, and maps error codes
 * 1 to 4 to localized strings.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgStoreFishOrderTransaction : MsgBase
    {
        public MsgStoreFishOrderTransaction(JObject obj)
        {
            JObject result = Get<JObject>(obj, "result");
            code = Int(result, "code", 0);
            orderId = String(result, "orderId", "");
            prodId = String(result, "prodId", "");

            // Code 0 has no entry, so reading it through the indexer throws KeyNotFoundException.
            errorInfo = new Dictionary<int, string>();
            errorInfo.Add(1, Config.Str("string_qitacuowu"));
            errorInfo.Add(2, Config.Str("string_shangpinbucunzai"));
            errorInfo.Add(3, Config.Str("string_yijinghuanquguogaidaojule"));
            errorInfo.Add(4, Config.Str("string_bumanzugoumaitiaojian"));
        }

        public int code;
        public string orderId;
        public string prodId;
        public Dictionary<int, string> errorInfo;
    }
}
