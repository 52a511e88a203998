/*
 * Loads the user level table into records keyed by level and returns the record for a level, or
 * null. Each record holds exp, total_exp and an upgrade reward.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        public class UserLvel
        {
            public int level;
            public int exp;
            public int total_exp;
            public int upgrade_reward;
        }

        private Dictionary<int, UserLvel> userLvels = new Dictionary<int, UserLvel>();

        private void LoadUserLvel()
        {
        	var raw = LoadRawTable("ct_user_level");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                // Levels come from the first column, so a gap in the numbering leaves that level
                // without a record.
                int level = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                UserLvel item = new UserLvel();
                item.level = level;
                item.exp = int.Parse(value["exp"]);
                item.total_exp = int.Parse(value["total_exp"]);
                item.upgrade_reward = int.Parse(value["upgrade_reward"]);
                userLvels.Add(level, item);
            }
        }

        /// <summary>
        /// There is no interpolation or clamping: a level above the last row returns null.
        /// </summary>
        public static UserLvel GetUserLvel(int level)
        {
            if (inst.userLvels.ContainsKey(level))
            {
                return inst.userLvels[level];
            }
            
            return null;
        }
    }
}
