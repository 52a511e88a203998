/*
 * Parses activity info either from a full reply (result with action, userId, code and a nested
 * info object) or from a bare info object, depending on whether result exists. From the info
 * object it reads start and end times, mine_bonus, three string-to-int tables and an optional
 * huanqu_list of name, stock and cost entries.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgHappyTycoon : MsgBase
    {
        public string action;
        public int userId;
        public int code;
        public InfoObject info;

        public MsgHappyTycoon(JObject obj)
        {
            JObject jObjInfo;
            // Without result, the whole object is treated as info, and action, userId and code
            // keep their defaults (null, 0 and 0).
            if (obj["result"] != null)
            {
                JObject result = (JObject)obj["result"];
                action = String(result, "action");
                userId = Int(result, "userId");
                code = Int(result, "code");
                jObjInfo = (JObject)result.GetValue("info");
            }
            else
            {
                jObjInfo = obj;
            }

            info = new InfoObject();
            info.start_time = Int(jObjInfo, "start_time");
            info.end_time = Int(jObjInfo, "end_time");
            info.mine_bonus = Int(jObjInfo, "mine_bonus");

            JObject randomObj = (JObject)jObjInfo.GetValue("random_reward");
            info.random_reward = new Dictionary<string, int>();
            // Each table value is parsed from its text with int.Parse, so a value that is not an
            // integer throws.
            foreach (var item in randomObj)
            {
                info.random_reward.Add(item.Key, int.Parse(item.Value.ToString()));
            }

            JObject scratchObj = (JObject)jObjInfo.GetValue("scratch_off");
            info.scratch_off = new Dictionary<string, int>();
            foreach (var item in scratchObj)
            {
                info.scratch_off.Add(item.Key, int.Parse(item.Value.ToString()));
            }

            JObject contractObj = (JObject)jObjInfo.GetValue("aleatorycontract");
            info.aleatorycontract = new Dictionary<string, int>();
            foreach (var item in contractObj)
            {
                info.aleatorycontract.Add(item.Key, int.Parse(item.Value.ToString()));
            }

            JArray jarrMyWardList = (JArray)jObjInfo.GetValue("huanqu_list");
            // huanqu_list stays null when the array is missing or empty, unlike the three
            // dictionaries, which are always created.
            if (jarrMyWardList != null && jarrMyWardList.Count > 0)
            {
                info.huanqu_list = new List<InfoObject.ItemListObj>();
                for (int i = 0, iMax = jarrMyWardList.Count; i < iMax; i++)
                {
                    InfoObject.ItemListObj itemListObj = new InfoObject.ItemListObj();
                    JObject jObjItem = (JObject)jarrMyWardList[i];
                    itemListObj.name = String(jObjItem, "name");
                    itemListObj.stock = Int(jObjItem, "stock");
                    itemListObj.cost = Int(jObjItem, "cost");

                    info.huanqu_list.Add(itemListObj);
                }
            }
        }

        public class InfoObject
        {
            public int start_time;      // 活动开始时间
            public int end_time;        // 活动结束时间
            public int mine_bonus;      // 福利上限
            public Dictionary<string, int> random_reward;
            public Dictionary<string, int> scratch_off;
            public Dictionary<string, int> aleatorycontract;
            public List<ItemListObj> huanqu_list;
            
            public class ItemListObj
            {
                public string name;
                public int stock;
                public int cost;
            }
        }
    }
}
