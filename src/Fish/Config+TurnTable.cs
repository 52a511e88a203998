/*
 * Loads the lucky turntable table into slots keyed by position id and returns a slot by position,
 * or null. Each slot holds an item id, a count, a probability, a cycle upper limit and an icon.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        public class ConfigTurnTable
        {
            public int position_id;
            public string item_id;          
            public int number;           
            public int probability;
            public int cycle_upper_limit;
            public string icon;                    
        }

        private Dictionary<int, ConfigTurnTable> turnTable = new Dictionary<int, ConfigTurnTable>();

        private void LoadTurnTable()
        {
        	var raw = LoadRawTable("ct_lucky_turntable");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                int position_id = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                ConfigTurnTable item = new ConfigTurnTable();
                item.position_id = position_id;
                // item_id is stored as text here, so no parsing happens and any cell content is
                // accepted.
                item.item_id = value["item_id"];
                item.number = int.Parse(value["number"]);
                // probability and cycle_upper_limit must be integers; a blank cell throws
                // FormatException.
                item.probability = int.Parse(value["probability"]);
                item.cycle_upper_limit = int.Parse(value["cycle_upper_limit"]);
                item.icon = value["icon"];
                turnTable.Add(position_id, item);
            }
        }

        /// <summary>
        /// index is the position id key, not a 0-based list index.
        /// </summary>
        public static ConfigTurnTable GetTurnTable(int index)
        {
            if (inst.turnTable.ContainsKey(index))
            {
                return inst.turnTable[index];
            }
            
            return null;
        }
    }
}
