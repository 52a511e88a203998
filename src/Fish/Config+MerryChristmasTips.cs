/*
 * Loads a tip title and description for each position id from the tips table. It returns the pair
 * by position, or null when that position has no tip.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        public class MerryChristmasTips
        {
            public int position_id;
            public string title;
            public string description;
        }

        private Dictionary<int, MerryChristmasTips> DictMerryChristmasTips = new Dictionary<int, MerryChristmasTips>();

        private void LoadMerryChristmasTips()
        {
        	var raw = LoadRawTable("ct_chrismas_tips");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                // Only the key is parsed. Titles and descriptions are stored as raw cell text,
                // with no language-table lookup and no line-break conversion of the kind Str
                // performs.
                int position_id = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                MerryChristmasTips item = new MerryChristmasTips();
                item.position_id = position_id;
                item.title = value["title"];                
                item.description = value["description"];
                DictMerryChristmasTips.Add(position_id, item);
            }
        }

        /// <summary>
        /// The lookup key is the position id from the table's first column.
        /// </summary>
        public static MerryChristmasTips GetMerryChristmasTtips(int position_id)
        {
            if (inst.DictMerryChristmasTips.ContainsKey(position_id))
            {
                return inst.DictMerryChristmasTips[position_id];
            }
            
            return null;
        }
    }
}
