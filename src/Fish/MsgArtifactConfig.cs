/*
 * Builds two lookup tables from an artifact configuration reply, keyed by the item id that
 * Config.GetItemId derives from each JSON property name. dict gets the string list under
 * result.conf and desc gets the single string under result.tips. Both objects must exist, since a
 * missing one is null and enumerating it throws, and two names that map to one id make
 * Dictionary.Add throw.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// 获取神器配置信息
    /// </summary>
    public class MsgArtifactConfig : MsgBase
    {
        public Dictionary<int, List<string>> dict = new Dictionary<int, List<string>>();
        public Dictionary<int, string> desc = new Dictionary<int, string>();
        public MsgArtifactConfig(JObject jobj)
        {
            JObject info = (JObject)jobj.GetValue("result");
            JObject conf = (JObject)info.GetValue("conf");

            foreach (var pair in conf)
            {
                var id = Config.GetItemId(pair.Key);
                List<string> list = new List<string>();

                JArray jarray = (JArray)pair.Value;

                for (int i = 0, count = jarray.Count; i < count; i++)
                {
                    list.Add((string)jarray[i]);
                }

                dict.Add(id, list);
            }

            JObject tips = (JObject)info.GetValue("tips");
            foreach (var pair in tips)
            {
                var id = Config.GetItemId(pair.Key);
                string jObject = (string)pair.Value;
                desc.Add(id, jObject);
            }
        }
    }
}
