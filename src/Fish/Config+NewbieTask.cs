/*
 * Loads newbie quest rows keyed by quest id and returns a row by id, or null. Each row holds a
 * target string, a required number, a reward id, a reward count and a reward icon.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        public class NewbieTaskConfig
        {
            public int quest_id;
            public string target;          
            public int number;           
            public int reward;
            public int reward_number;
            public string reward_icon;        
        }


        private Dictionary<int, NewbieTaskConfig> newbieTaskConfig = new Dictionary<int, NewbieTaskConfig>();

        private void LoadNewbieTask()
        {	
        	var raw = LoadRawTable("ct_newbie_task");

            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                // A non-numeric key throws here and aborts Init.
                int quest_id = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                NewbieTaskConfig config = new NewbieTaskConfig();
                config.quest_id = quest_id;
                // target is kept as raw text rather than parsed as a number, so any string in that
                // cell loads.
                config.target = value["target"];
                config.number = int.Parse(value["number"]);
                config.reward = int.Parse(value["reward"]);
                config.reward_number = int.Parse(value["reward_number"]);
                config.reward_icon = value["reward_icon"];
                newbieTaskConfig.Add(quest_id, config);
            }

        }

		//获取配置表
        public static NewbieTaskConfig GetNewbieTask(int id)
        {  
            // The id is the quest id from the table's first column; an unknown id gives null.
            if (inst.newbieTaskConfig.ContainsKey(id))
            {
                return inst.newbieTaskConfig[id];
            }
            
            return null;
        }

    }
}
