/*
 * Turns the daily quest reward table into records keyed by reward level and returns them by level.
 * Each record gives the activity value needed and two rewards, each described by a type, a count
 * and an icon.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        /// <summary>
        /// reward1 and reward2 are independent slots. Every row must supply both, since each column
        /// is read without a fallback.
        /// </summary>
        public class DailyQuestReward
        {
            public int reward_lvl;
            public int active_value;
            public int reward1_type;          
            public int reward1_number;           
            public string reward1_icon;      
            public int reward2_type;        
            public int reward2_number;      
            public string reward2_icon;               
        }

        private Dictionary<int, DailyQuestReward> DailyQuestRewards = new Dictionary<int, DailyQuestReward>();

        private void LoadDailyQuestReward()
        {
        	var raw = LoadRawTable("ct_dailyquest_reward");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                // The level is the first column. A level key must parse as an integer and be
                // unique after parsing, or the load throws.
                int reward_lvl = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                DailyQuestReward item = new DailyQuestReward();
                item.reward_lvl = reward_lvl;
                item.active_value = int.Parse(value["active_value"]);                
                item.reward1_type = int.Parse(value["reward1_type"]);
                item.reward1_number = int.Parse(value["reward1_number"]);
                item.reward1_icon = value["reward1_icon"];
                item.reward2_type = int.Parse(value["reward2_type"]);
                item.reward2_number = int.Parse(value["reward2_number"]);
                item.reward2_icon = value["reward2_icon"];
                DailyQuestRewards.Add(reward_lvl, item);
            }
        }

        /// <summary>
        /// An unknown level gives null rather than the nearest lower level.
        /// </summary>
        public static DailyQuestReward GetDailyQuestReward(int reward_lvl)
        {
            if (inst.DailyQuestRewards.ContainsKey(reward_lvl))
            {
                return inst.DailyQuestRewards[reward_lvl];
            }
            
            return null;
        }
    }
}
