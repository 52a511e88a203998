/*
 * Loads two tables. The first holds competition definitions keyed by competition id; start, end
 * and signup times stay as unparsed strings, and each definition carries two daily goals, each
 * with its own reward type and count. The second holds rank rewards stored under a running index
 * rather than under their rank. Reward entries are walked with GetArenaReward from 0 up to
 * GetArenaRewardCount minus one, and the rank itself lives inside each entry. Both getters return
 * null for keys that were not loaded.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        /// <summary>
        /// Holds one competition's settings. Each dailygoal field pairs with the reward_1 or
        /// reward_2 fields of the same number.
        /// </summary>
        public class ConfigCompetition
        {
            public int competition_id;
            public int competition_type;
            public string competition_starttime;
            public string competition_endtime;
            public string competition_signuptime;
            public int competition_ticket;
            public int competition_length;
            public int competition_bullet_number;
            public int dailygoal_1;
            public int reward_1_type;
            public int reward_1_number;
            public int dailygoal_2;
            public int reward_2_type;            
            public int reward_2_number;   

        }

        /// <summary>
        /// One reward line. rank comes from the table's key column and need not equal the index the
        /// entry is stored under.
        /// </summary>
        public class ConfigCompetitionReward
        {
            public int rank;
            public int reward_type;
            public int reward_number;
        }

        private Dictionary<int, ConfigCompetition> competition = new Dictionary<int, ConfigCompetition>();
        private Dictionary<int, ConfigCompetitionReward> arenaReward = new Dictionary<int, ConfigCompetitionReward>();

        private void LoadCompetition()
        {
            var raw = LoadRawTable("ct_competition");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                int competition_id = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                ConfigCompetition config = new ConfigCompetition();
                config.competition_id = competition_id;
                config.competition_type = int.Parse(value["competition_type"]);
                config.competition_starttime = value["competition_starttime"];
                config.competition_endtime = value["competition_endtime"];
                config.competition_signuptime = value["competition_signuptime"];
                config.competition_ticket = int.Parse(value["competition_ticket"]);
                config.competition_length = int.Parse(value["competition_length"]);
                config.competition_bullet_number = int.Parse(value["competition_bullet_number"]);
                config.dailygoal_1 = int.Parse(value["dailygoal_1"]);
                config.reward_1_type = int.Parse(value["reward_1_type"]);
                config.reward_1_number = int.Parse(value["reward_1_number"]);
                config.dailygoal_2 = int.Parse(value["dailygoal_2"]);
                config.reward_2_type = int.Parse(value["reward_2_type"]);
                config.reward_2_number = int.Parse(value["reward_2_number"]);
                competition.Add(competition_id, config);
            }
        }

        public static ConfigCompetition GetCompetition(int index)
        {  
            if (inst.competition.ContainsKey(index))
            {
                return inst.competition[index];
            }
            
            return null;
        }

        private void LoadCompetitionReward()
        {
            
            var raw = LoadRawTable("ct_competition_reward");

    			// Counts rows as they are enumerated, so each entry gets a dense 0-based index.
    			// For rows keyed 1, 2 and 5 the indices are 0, 1 and 2.
    			int index =0;
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                int rank = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                ConfigCompetitionReward config = new ConfigCompetitionReward();
                config.rank = rank;
                config.reward_type = int.Parse(value["reward_type"]);
                config.reward_number = int.Parse(value["reward_number"]);
                // Keying by index instead of rank means a reward cannot be found by rank directly.
                // A caller has to scan the entries and compare their rank field.
                inst.arenaReward.Add(index, config);
    			index++;
            }
        }

        public static ConfigCompetitionReward GetArenaReward(int index)
        {  
            if (inst.arenaReward.ContainsKey(index))
            {
                return inst.arenaReward[index];
            }
            
            return null;
        }

        /// <summary>
        /// Gives the number of loaded reward entries, which is one past the highest valid index for
        /// GetArenaReward.
        /// </summary>
        public static int GetArenaRewardCount()
        {
            return inst.arenaReward.Count;
        }
    }
}
