/*
 * Keeps the activity catalog. The constructor of the single shared instance reads the cj_activity
 * text asset from the config bundle, parses it as one JSON object and builds an ActivityInfo for
 * each key. It then subscribes to the evt_activity_jump_notice event. GetInfo looks in the infos
 * list first and falls back to this config table.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class Activity
    {
        public class ActivityInfo
        {
            public string id;
            public bool isNew;
            public string name;
            public string icon;
            public string bundle;
            public string prefab;
            public JObject data;
        }

        public static Activity inst = new Activity();

        public bool jumpToNotice;
        public Dictionary<string, ActivityInfo> config = new Dictionary<string, ActivityInfo>();
        public List<ActivityInfo> infos = new List<ActivityInfo>();
        public string showTab = "";
        public string lotteryType = "";

        private Activity()
        {
            // Each top-level value is cast to JObject, so every entry must be an object; icon and
            // data are left unset here, and isNew starts false.
            foreach (var kv in JObject.Parse(Asset.LoadText("cj_activity", "config")))
            {
                var info = new ActivityInfo();
                info.id = kv.Key;
                info.isNew = false;
                info.name = (string)((JObject)kv.Value).GetValue("name");
                info.bundle = (string)((JObject)kv.Value).GetValue("bundle");
                info.prefab = (string)((JObject)kv.Value).GetValue("prefab");
                config.Add(kv.Key, info);
            }
            EventCenter.Listen("evt_activity_jump_notice", OnJumpToNotice);
        }

        /// <summary>
        /// Only raises jumpToNotice; nothing in this class clears it again.
        /// </summary>
        private void OnJumpToNotice(object[] obj)
        {
            jumpToNotice = true;
        }

        /// <summary>
        /// Searches infos by id before config, so an entry in infos hides a config entry with the
        /// same key; returns null when neither holds the key.
        /// </summary>
        public ActivityInfo GetInfo(string key)
        {
            for (int i = 0, imax = infos.Count; i < imax; i++)
            {
                var info = infos[i];
                if (info.id == key)
                {
                    return info;
                }
            }
            if (config.ContainsKey(key))
            {
                return config[key];
            }
            return null;
        }
    }
}
