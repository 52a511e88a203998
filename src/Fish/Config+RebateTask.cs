/*
 * Loads rebate tasks keyed by task id. Each task holds an accumulative amount and three reward
 * slots, each made up of a type, a count, an icon and tip text. Lookups are offered for the whole
 * task, for the amount as a string and for each tip. The reward types are kept as strings here
 * rather than integers. Every helper first checks GetRebateTask, so an unknown id yields an empty
 * string for the amount and null for the tips.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        /// <summary>
        /// Slot N's type, count, icon and tip all come from the same row.
        /// </summary>
        public class RebateTask
        {
            public int id;
            public int accumulative_amount;
            public string reward1_type;
            public string reward2_type;         
            public string reward3_type;              
            public int reward1_number;           
            public int reward2_number;              
            public int reward3_number;
            public string reward1_icon;
            public string reward2_icon;
            public string reward3_icon;
            public string tips1;
            public string tips2;
            public string tips3;
        }

        private Dictionary<int, RebateTask> rebateTasks = new Dictionary<int, RebateTask>();

        private void LoadRebateTask()
        {
        	var raw = LoadRawTable("ct_rebate_task");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                int id = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                // Only the amount and the three counts are parsed as integers, and a blank in any
                // of them throws FormatException. Blank text cells load as empty strings.
                RebateTask rebateTask = new RebateTask
                {
                    id = id,
                    accumulative_amount = int.Parse(value["accumulative_amount"]),

                    reward1_icon = value["reward1_icon"],
                    reward2_icon = value["reward2_icon"],       
                    reward3_icon = value["reward3_icon"],
                    tips1 = value["tips1"],
                    tips2 = value["tips2"],
                    tips3 = value["tips3"],

                    reward1_type = value["reward1_type"],
                    reward2_type = value["reward2_type"],
                    reward3_type = value["reward3_type"],

                    reward1_number = int.Parse(value["reward1_number"]),
                    reward2_number = int.Parse(value["reward2_number"]),
                    reward3_number = int.Parse(value["reward3_number"]),


                };

                rebateTasks.Add(id, rebateTask);
            }
        }

        public static RebateTask GetRebateTask(int taskId)
        {
            if (inst.rebateTasks.ContainsKey(taskId))
            {
                return inst.rebateTasks[taskId];
            }
            
            return null;
        }

        /// <summary>
        /// Converts the stored integer to text, so 1500 becomes "1500", and returns "" when the
        /// task is unknown.
        /// </summary>
        public static string GetAccumulativeAmount(int taskId)
        {
            if (GetRebateTask(taskId) != null)
            {
                return inst.rebateTasks[taskId].accumulative_amount.ToString();
            }
            
            return "";
        }

        /// <summary>
        /// Returns the first tip text for the task, or null when the task has no row. An empty cell
        /// gives an empty string, not null.
        /// </summary>
        public static string GetRebateTaskTips1(int taskId)
        {
            if (GetRebateTask(taskId) != null)
            {
                if (inst.rebateTasks[taskId].tips1 != null)
                {
                    return inst.rebateTasks[taskId].tips1;
                }
            }
            
            return null;
        }

        /// <summary>
        /// Returns the second tip, with the same null result for an unknown task.
        /// </summary>
        public static string GetRebateTaskTips2(int taskId)
        {
            if (GetRebateTask(taskId) != null)
            {
                if (inst.rebateTasks[taskId].tips2 != null)
                {
                    return inst.rebateTasks[taskId].tips2;
                }
            }
            
            return null;
        }

        /// <summary>
        /// Returns the third tip, following the same rules as the first two.
        /// </summary>
        public static string GetRebateTaskTips3(int taskId)
        {
            if (GetRebateTask(taskId) != null)
            {
                if (inst.rebateTasks[taskId].tips3 != null)
                {
                    return inst.rebateTasks[taskId].tips3;
                }
            }
            
            return null;
        }
    }
}
