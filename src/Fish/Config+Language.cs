/*
 * Loads the string table into a key-to-text map using the string_zhcn column. Str returns the text
 * for a key with each literal backslash-n turned into a line break. For an unknown key it returns
 * the key itself.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        private Dictionary<string, string> strs = new Dictionary<string, string>();
        
        private void LoadLanguage()
        {
            var raw = LoadRawTable("ct_language_key");

            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                strs.Add(pair.Key, pair.Value["string_zhcn"]);
            }
        }

        // 获取string_key字段
        public static string Str(string key)
        {
            if(inst.strs.ContainsKey(key))
            {
                return inst.strs[key].Replace("\\n","\n");
            }
            return key;
        }
    }
}
