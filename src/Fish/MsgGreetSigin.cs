/*
 * Parses sign-in greeting data and greeting rewards from a result object into goods entries, each
 * built from an element's count and name. MsgGreetSigin copies three fixed reward lists keyed "1",
 * "2" and "3" from the rwx object into the rwx dictionary. MsgGreetReward flattens a single rwx
 * array into a list.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class MsgGreetSigin : MsgBase
    {
        public MsgGreetSigin(JObject obj)
        {
            JObject result = Get<JObject>(obj, "result");
            sentDays = Int(result, "sentDays", 0);
            isCheckin = Bool(result, "isCheckin", false);
            // rwx and each of its three arrays are used without a null check, so all of them must
            // be present; an empty array yields an empty entry.
            JObject rwxObj = Get<JObject>(result, "rwx");
            JArray array1 = Get<JArray>(rwxObj, "1");
            MsgGreetGoods[] rwxArray1 = new MsgGreetGoods[array1.Count];
            for (int i = 0; i < array1.Count; ++i)
            {
                JObject temp = (JObject)array1[i];
                // These direct casts take no default, so every element must be an object that
                // carries both count and name.
                MsgGreetGoods info = new MsgGreetGoods((int)temp["count"], (string)temp["name"]);

                rwxArray1[i] = info;
            }
            rwx.Add("1", rwxArray1);

            JArray array2 = Get<JArray>(rwxObj, "2");
            MsgGreetGoods[] rwxArray2 = new MsgGreetGoods[array2.Count];
            for (int i = 0; i < array2.Count; ++i)
            {
                JObject temp = (JObject)array2[i];
                MsgGreetGoods info = new MsgGreetGoods((int)temp["count"], (string)temp["name"]);

                rwxArray2[i] = info;
            }
            rwx.Add("2", rwxArray2);

            JArray array3 = Get<JArray>(rwxObj, "3");
            MsgGreetGoods[] rwxArray3 = new MsgGreetGoods[array3.Count];
            for (int i = 0; i < array3.Count; ++i)
            {
                JObject temp = (JObject)array3[i];
                MsgGreetGoods info = new MsgGreetGoods((int)temp["count"], (string)temp["name"]);

                rwxArray3[i] = info;
            }
            // At this point the dictionary holds exactly the three keys "1", "2" and "3".
            rwx.Add("3", rwxArray3);
        }

        public int sentDays;
        public bool isCheckin;
        public Dictionary<string, MsgGreetGoods[]> rwx = new Dictionary<string, MsgGreetGoods[]>();
    }

    public class MsgGreetReward : MsgBase
    {
        public MsgGreetReward(JObject obj) 
        {
            JObject result = Get<JObject>(obj, "result");
            code = Int(result, "", 0);

            // The array must be present, and entries are appended in array order.
            JArray array = Get<JArray>(result, "rwx");
            for (int i = 0; i < array.Count; ++i)
            {
                JObject temp = (JObject)array[i];
                MsgGreetGoods item = new MsgGreetGoods((int)temp["count"], (string)temp["name"]);
                rwx.Add(item);
            }
        }

        public int code;
        public List<MsgGreetGoods> rwx = new List<MsgGreetGoods>();
    }
}
