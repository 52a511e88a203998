/*
 * Reads the daily quest lucky draw table and serves its records by position id. Each position
 * record holds an item id, a count, a probability stored as an integer and an icon scale stored as
 * a float.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Fish
{
    partial class Config
    {
        public class DailyQuestLucky
        {
            public int position_id;
            public int item_id;          
            public int number;           
            public int probability;      
            public float icon_scale;        
            public string icon;               
        }

        private Dictionary<int, DailyQuestLucky> DailyQuestLuckys = new Dictionary<int, DailyQuestLucky>();

        private void LoadDailyQuestLucky()
        {
        	var raw = LoadRawTable("ct_dailyquest_lucky");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                int position_id = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                DailyQuestLucky item = new DailyQuestLucky();
                item.position_id = position_id;
                item.item_id = int.Parse(value["item_id"]);                
                item.number = int.Parse(value["number"]);
                item.probability = int.Parse(value["probability"]);
                // The scale uses InvariantCulture, so a cell like "1.2" parses the same on devices
                // whose locale expects a comma.
                item.icon_scale = float.Parse(value["icon_scale"], CultureInfo.InvariantCulture);
                item.icon = value["icon"];
                DailyQuestLuckys.Add(position_id, item);
            }
        }

        /// <summary>
        /// Returns null for a position with no row, so a caller walking through the positions gets
        /// null past the last row.
        /// </summary>
        public static DailyQuestLucky GetDailyQuestLucky(int position_id)
        {
            if (inst.DailyQuestLuckys.ContainsKey(position_id))
            {
                return inst.DailyQuestLuckys[position_id];
            }
            
            return null;
        }
    }
}
