/*
 * Loads match task rows keyed by quest id and returns a row by id, or null. Each row holds a
 * level, a scene, a time limit, up to three targets with required counts and icons, and a reward
 * id.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        /// <summary>
        /// Targets are parallel triples: targetN, numberN and targetN_icon come from the same row
        /// and describe one objective.
        /// </summary>
        public class ConfigMatchTask
        {
            public int     quest_id;
            public int     quest_lvl;
            public int	   quest_scene;
            public int     quest_time;          
            public int     target1;           
            public int     number1;
            public string  target1_icon;     
            public int     target2;        
            public int     number2;
            public string  target2_icon;
            public int     target3;        
            public int     number3;   
            public string  target3_icon;
            public int     reward; 
        }


        private Dictionary<int, ConfigMatchTask> matchTask = new Dictionary<int, ConfigMatchTask>();

        private void LoadMatchTask()
        {	
        	var raw = LoadRawTable("ct_match_task");

            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                // The key column becomes quest_id; the loader does not read a separate quest_id
                // column.
                int index = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                ConfigMatchTask config = new ConfigMatchTask();
                config.quest_id = index;
                config.quest_lvl =int.Parse(value["quest_lvl"]);
                config.quest_scene = int.Parse(value["quest_scene"]);
                config.quest_time = int.Parse(value["quest_time"]);
                // All three target slots are read for every row. A row with fewer objectives still
                // needs integer values in its remaining target and number cells.
                config.target1 = int.Parse(value["target1"]);
                config.number1 = int.Parse(value["number1"]);
                config.target1_icon = value["target1_icon"];
                config.target2 = int.Parse(value["target2"]);
                config.number2 = int.Parse(value["number2"]);
                config.target2_icon = value["target2_icon"];
                config.target3 = int.Parse(value["target3"]);
                config.number3 = int.Parse(value["number3"]);
                config.target3_icon = value["target3_icon"];
                config.reward = int.Parse(value["reward"]);
                matchTask.Add(index, config);
            }

        }

		//获取配置表
        public static ConfigMatchTask GetMatchTask(int index)
        {  
            // Looks up by quest id; an id outside the table gives null.
            if (inst.matchTask.ContainsKey(index))
            {
                return inst.matchTask[index];
            }
            
            return null;
        }
    }
}
