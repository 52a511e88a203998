/*
 * Loads share rewards keyed by day id and returns the entry for a day, or null. Each entry holds a
 * gift id, a count, an item id, an icon and a description.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        public class NewShare
        {
            public int day_id;
            public int gift_id;          
            public int number;           
            public int item_id;
            public string icon;                    
            public string item_describe;              
        }

        private Dictionary<int, NewShare> NewShares = new Dictionary<int, NewShare>();

        private void LoadNewShare()
        {
        	var raw = LoadRawTable("ct_newshare");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                // Days are keyed by the integer in the first column, so gaps in the day numbers
                // leave those days without an entry.
                int day_id = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                NewShare item = new NewShare();
                item.day_id = day_id;
                item.gift_id = int.Parse(value["gift_id"]);
                item.number = int.Parse(value["number"]);
                item.item_id = int.Parse(value["item_id"]);
                item.icon = value["icon"];
                item.item_describe = value["item_describe"];
                NewShares.Add(day_id, item);
            }
        }

        /// <summary>
        /// Null means there is no row for that day; the day is not mapped to the nearest configured
        /// day.
        /// </summary>
        public static NewShare GetNewShare(int day_id)
        {
            if (inst.NewShares.ContainsKey(day_id))
            {
                return inst.NewShares[day_id];
            }
            
            return null;
        }
    }
}
