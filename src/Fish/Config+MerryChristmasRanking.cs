/*
 * Loads the egg ranking table into one reward per rank and returns the reward for a rank, or null.
 * Each reward has a type, an icon and a count.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        public class MerryChristmasRanking
        {
            public int rank;
            public int reward_type_1;
            public string reward_icon_1;
            public int reward_number_1;
        }

        private Dictionary<int, MerryChristmasRanking> DictMerryChristmasRanking = new Dictionary<int, MerryChristmasRanking>();

        private void LoadMerryChristmasRanking()
        {
        	var raw = LoadRawTable("ct_egg_ranking");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                // The rank is both the first column and the dictionary key, so lookups need the
                // exact rank. Several ranks that share one reward each need their own row.
                int rank = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                MerryChristmasRanking item = new MerryChristmasRanking();
                item.rank = rank;
                item.reward_type_1 = int.Parse(value["reward_type_1"]);           
                item.reward_icon_1 = value["reward_icon_1"];
                item.reward_number_1 = int.Parse(value["reward_number_1"]);
                DictMerryChristmasRanking.Add(rank, item);
            }
        }

        /// <summary>
        /// An unknown rank gives null rather than falling back to a neighbouring rank.
        /// </summary>
        public static MerryChristmasRanking GetMerryChristmasRanking(int rank)
        {
            if (inst.DictMerryChristmasRanking.ContainsKey(rank))
            {
                return inst.DictMerryChristmasRanking[rank];
            }
            
            return null;
        }
    }
}
