/*
 * Reads a union bank's state from result.res: remaining store and consume counts, whether a bank
 * password is set, and an id-to-count item map.
 */
using System.Collections.Generic;
using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MsgUnionBankInfo : MsgBase
    {
        public int code;
        public Dictionary<int, int> items;
        public int leftStoreCount;
        public int leftConsumeCount;
        public bool hasBankPwd;
        public MsgUnionBankInfo(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
            var res = (JObject)result.GetValue("res");
            leftStoreCount = Int(res, "left_store_count");
            leftConsumeCount = Int(res, "left_consume_count");
            hasBankPwd = Bool(res, "hasBankPwd");
            items = new Dictionary<int, int>();
            var itemObjs = (JArray)res.GetValue("items");
            // res must contain an items array; each entry's id becomes a key, so two entries with
            // the same id make Dictionary.Add throw.
            foreach (JObject itemObj in itemObjs)
            {
                int id = (int)itemObj.GetValue("id");
                int count = (int)itemObj.GetValue("count");
                items.Add(id, count);
            }
        }
    }
}
