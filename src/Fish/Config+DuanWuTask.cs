/*
 * Loads the DuanWu task table into records keyed by task id and returns a record by task id, or
 * null when it is absent. Each record holds a description, a VIP limit, a goal, a weapon level, a
 * reward id, a reward count and an icon.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        public class DuanWuTask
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

        private Dictionary<int, DuanWuTask> DuanWuTasks = new Dictionary<int, DuanWuTask>();

        private void LoadDuanWuTask()
        {
        	var raw = LoadRawTable("ct_duanwu_task");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                // Each row's key becomes both the dictionary key and task_id, so the two always
                // agree.
                int task_id = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                DuanWuTask item = new DuanWuTask();
                item.task_id = task_id;
                item.task_description = value["task_description"];                
                item.task_viplimit = int.Parse(value["task_viplimit"]);
                item.task_goal = int.Parse(value["task_goal"]);
                item.task_weaponlvl = int.Parse(value["task_weaponlvl"]);
                // reward is parsed as an integer id, unlike reward_icon, which keeps the cell
                // text.
                item.reward = int.Parse(value["reward"]);
                item.reward_number = int.Parse(value["reward_number"]);
                item.reward_icon = value["reward_icon"];
                DuanWuTasks.Add(task_id, item);
            }
        }

        /// <summary>
        /// Returns the shared record from the dictionary, so any change a caller makes to it
        /// persists until the next Init.
        /// </summary>
        public static DuanWuTask GetDuanWuTask(int taskId)
        {
            if (inst.DuanWuTasks.ContainsKey(taskId))
            {
                return inst.DuanWuTasks[taskId];
            }
            
            return null;
        }
    }
}
