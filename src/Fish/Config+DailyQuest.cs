/*
 * Loads daily quest definitions keyed by quest id and returns the record for an id, or null. Each
 * record holds a description, an activity value, a goal, an availability flag and an icon.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        public class DailyQuest
        {
            public int quest_id;
            public string quest_description;
            public int quest_activevalue;
            public int quest_goal;
            public int quest_available;
            public string quest_icon;
            public int active_value;
        }

        private Dictionary<int, DailyQuest> DailyQuests = new Dictionary<int, DailyQuest>();

        private void LoadDailyQuest()
        {
        	var raw = LoadRawTable("ct_daily_quest");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                // The quest id comes only from the first column. It is copied into the record so
                // that anyone holding the record still knows its key.
                int quest_id = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                DailyQuest item = new DailyQuest();
                item.quest_id = quest_id;
                item.quest_description = value["quest_description"];                
                // Numeric columns throw FormatException on empty or non-numeric cells, which
                // aborts Init before the later tables load.
                item.quest_activevalue = int.Parse(value["quest_activevalue"]);
                item.quest_goal = int.Parse(value["quest_goal"]);
                item.quest_available = int.Parse(value["quest_available"]);
                item.quest_icon = value["quest_icon"];
                DailyQuests.Add(quest_id, item);
            }
        }

        public static DailyQuest GetDailyQuest(int quest_id)
        {
            if (inst.DailyQuests.ContainsKey(quest_id))
            {
                return inst.DailyQuests[quest_id];
            }
            
            return null;
        }
    }
}
