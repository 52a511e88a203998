/*
 * Loads per-season card settings keyed by season id and looks them up by that id. Each record
 * holds a group count, a reward and a reward type, and the lookup returns null when the season is
 * absent.
 */
using System.Collections.Generic;

/// <summary>
/// 卡片赛季信息表 Config
/// </summary>
namespace Fish
{
    partial class Config
    {
        public class ConfigCardSysInfo
        {
            public int season_ver; //赛季id
            public int groups_num; //赛季组数
            public int season_reward; //赛季奖励
            public int type; //奖励类型
        }

        private Dictionary<int, ConfigCardSysInfo> configCardSysInfo = new Dictionary<int, ConfigCardSysInfo>();

        private void LoadCardSysInfo()
        {
            var raw = LoadRawTable("ct_cardsys_info");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                // The row key becomes season_ver, so the season id is not read from a separate
                // column.
                int seasonId = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;
                ConfigCardSysInfo item = new ConfigCardSysInfo
                {
                    season_ver = seasonId,
                    groups_num = int.Parse(value["groups_num"]),
                    season_reward = int.Parse(value["season_reward"]),
                    type = int.Parse(value["type"]),
                };
                    
                // Add rejects a second row whose key parses to the same integer, throwing
                // ArgumentException out of Init.
                inst.configCardSysInfo.Add(seasonId, item);
            }
        }

        public static ConfigCardSysInfo GetCardSysInfo(int itemId)
        {
            if (inst.configCardSysInfo.ContainsKey(itemId))
            {
                return inst.configCardSysInfo[itemId];
            }
            
            return null;
        }
    }
}
