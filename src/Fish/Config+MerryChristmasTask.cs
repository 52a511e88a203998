/*
 * Reads the egg task table into task records keyed by task id and returns them by task id. Each
 * record holds a description, a VIP limit, a goal, a weapon level, a reward id, a reward count and
 * a reward icon.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        public class MerryChristmasTask
        {
            public int task_id;
            public string task_description;
            public int task_viplimit;
            public int task_goal;
            public int task_weaponlvl;
            public int reward;          
            public int reward_number;           
            public string reward_icon;                    
        }

        private Dictionary<int, MerryChristmasTask> DictMerryChristmasTask = new Dictionary<int, MerryChristmasTask>();

        private void LoadMerryChristmasTask()
        {
        	var raw = LoadRawTable("ct_egg_task");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                // A task id that is duplicated after parsing makes Add throw. That leaves this
                // dictionary partly filled and the later tables in Init unloaded.
                int task_id = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                MerryChristmasTask item = new MerryChristmasTask();
                item.task_id = task_id;
                item.task_description = value["task_description"];
                // String columns are copied as they are, so an empty cell becomes an empty string;
                // only the integer columns below can fail to parse.
                item.reward_icon = value["reward_icon"];                
                item.task_viplimit = int.Parse(value["task_viplimit"]);
                item.task_goal = int.Parse(value["task_goal"]);
                item.task_weaponlvl = int.Parse(value["task_weaponlvl"]);
                item.reward = int.Parse(value["reward"]);
                item.reward_number = int.Parse(value["reward_number"]);
                DictMerryChristmasTask.Add(task_id, item);
            }
        }

        /// <summary>
        /// Returns the stored record, or null when the task id has no row.
        /// </summary>
        public static MerryChristmasTask GetMerryChristmasTask(int task_id)
        {
            if (inst.DictMerryChristmasTask.ContainsKey(task_id))
            {
                return inst.DictMerryChristmasTask[task_id];
            }
            
            return null;
        }
    }
}
