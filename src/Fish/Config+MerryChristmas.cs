/*
 * Loads the egg table into records keyed by position id and returns the record for a position, or
 * null. Each record holds one item id, a count, an egg level, an icon, a gold value and a float
 * icon scale.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Fish
{
    partial class Config
    {
        public class MerryChristmas
        {
            public int position_id;
            public int item_id_1;
            public int number_1;
            public int egg_lv_1;
            public string icon_1;
            public int gold;
            public float icon_scale;
        }

        private Dictionary<int, MerryChristmas> DictMerryChristmas = new Dictionary<int, MerryChristmas>();

        private void LoadMerryChristmas()
        {
        	var raw = LoadRawTable("ct_egg");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                // Position ids must be integers and unique after parsing; otherwise Init stops
                // with an exception here.
                int position_id = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                MerryChristmas item = new MerryChristmas();
                item.position_id = position_id;
                item.item_id_1 = int.Parse(value["item_id_1"]);           
                item.number_1 = int.Parse(value["number_1"]);
                item.egg_lv_1 = int.Parse(value["egg_lv_1"]);
                item.icon_1 = value["icon_1"];
                item.gold = int.Parse(value["gold"]);
                // icon_scale uses InvariantCulture, so "0.8" is read as a decimal fraction under
                // every device locale.
                item.icon_scale = float.Parse(value["icon_scale"], CultureInfo.InvariantCulture);
                DictMerryChristmas.Add(position_id, item);
            }
        }

        /// <summary>
        /// Gives null for any position without a row, and for all positions before Init runs.
        /// </summary>
        public static MerryChristmas GetMerryChristmas(int position_id)
        {
            if (inst.DictMerryChristmas.ContainsKey(position_id))
            {
                return inst.DictMerryChristmas[position_id];
            }
            
            return null;
        }
    }
}
