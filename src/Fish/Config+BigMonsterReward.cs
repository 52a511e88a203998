/*
 * Loads the ranking reward table into rank-keyed records and serves them by rank. Each record
 * holds up to three reward slots, and each slot is a type, an icon and a count.
 * LoadBigMonsterReward runs once per Init on a fresh Config. After that, GetBigMonsterReward only
 * reads the filled dictionary and returns null for ranks the table lacks.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        /// <summary>
        /// One row of the ranking table. The three numbered slots are parallel, so slot 2's type,
        /// icon and count always come from the same row.
        /// </summary>
        public class BigMonsterReward
        {
            public int rank;
            public int reward_type_1;
            public string reward_icon_1;
            public int reward_number_1;
            public int reward_type_2;
            public string reward_icon_2;
            public int reward_number_2;
            public int reward_type_3;
            public string reward_icon_3;
            public int reward_number_3;
        }

        private Dictionary<int, BigMonsterReward> bigMonsterRewards = new Dictionary<int, BigMonsterReward>();

        private void LoadBigMonsterReward()
        {
        	var raw = LoadRawTable("ct_big_monster_ranking");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                // The first column is the row key. A non-numeric key throws FormatException and
                // aborts the whole load. Two keys such as "1" and "01" parse to the same rank and
                // make Add throw.
                int rank = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                BigMonsterReward reward = new BigMonsterReward{
                    rank = rank,
                    reward_icon_1 = value["reward_icon_1"],
                    reward_type_1 = int.Parse(value["reward_type_1"]),
                    reward_number_1 = int.Parse(value["reward_number_1"]),                    
                    reward_type_2 = int.Parse(value["reward_type_2"]),
                    reward_icon_2 = value["reward_icon_2"],
                    reward_number_2 = int.Parse(value["reward_number_2"]),                    
                    reward_type_3 = int.Parse(value["reward_type_3"]),
                    reward_icon_3 = value["reward_icon_3"],
                    reward_number_3 = int.Parse(value["reward_number_3"]),
                };

                inst.bigMonsterRewards.Add(rank, reward);
            }
        }

        public static BigMonsterReward GetBigMonsterReward(int rank)
        {
            if (inst.bigMonsterRewards.ContainsKey(rank))
            {
                return inst.bigMonsterRewards[rank];
            }
            
            return null;
        }
    }
}
