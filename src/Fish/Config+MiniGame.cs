/*
 * Loads two mini-game level tables of identical shape into separate dictionaries keyed by level.
 * It offers a lookup for each table, plus GetUulockWeapon and GetMinGold, which choose the table
 * from the level number. Level 1 reads row 1 of the first table, and level 2 reads row 2 of the
 * second. Any other level, or a missing row, gives 0.
 */
using System.Collections.Generic;

namespace Fish
{
	public partial class Config
	{
        /// <summary>
        /// ConfigMiniGame1 and ConfigMiniGame2 hold the same three fields; they differ only in
        /// which table fills them.
        /// </summary>
        public class ConfigMiniGame1
		{
            public int     game_lvl;
            public int     min_gold;          
            public int     unlock_weapon;       
		}

		public class ConfigMiniGame2
		{
            public int     game_lvl;
            public int     min_gold;          
            public int     unlock_weapon;       
		}

		private Dictionary<int, ConfigMiniGame1> miniGames1 = new Dictionary<int, ConfigMiniGame1>();
        private Dictionary<int, ConfigMiniGame2> miniGames2 = new Dictionary<int, ConfigMiniGame2>();

        private void LoadMiniGame1()
        {	
        	var raw = LoadRawTable("ct_mini_game1");

            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                int level = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                ConfigMiniGame1 config = new ConfigMiniGame1();
                config.game_lvl = level;
                // The first table's headers are capitalised as "Min_Gold" and "Unlock_weapon",
                // while the second table uses lowercase names. Header lookup is case-sensitive, so
                // each loader must keep its own spelling.
                config.min_gold = int.Parse(value["Min_Gold"]);
                config.unlock_weapon = int.Parse(value["Unlock_weapon"]);
                miniGames1.Add(level, config);
            }

        }

        private void LoadMiniGame2()
        {   
        	var raw = LoadRawTable("ct_mini_game2");

            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                int level = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                ConfigMiniGame2 config = new ConfigMiniGame2();
                config.game_lvl = level;
                // The lowercase "min_gold" and "unlock_weapon" here match the second table's
                // headers.
                config.min_gold = int.Parse(value["min_gold"]);
                config.unlock_weapon = int.Parse(value["unlock_weapon"]);
                miniGames2.Add(level, config);
            }
        }

		//获取游戏房间配置表
        public static ConfigMiniGame1 GetMiniGame1(int level)
        {  
            if (inst.miniGames1.ContainsKey(level))
            {
                return inst.miniGames1[level];
            }
            
            return null;
        }

        public static ConfigMiniGame2 GetMiniGame2(int level)
        {  
            if (inst.miniGames2.ContainsKey(level))
            {
                return inst.miniGames2[level];
            }
            
            return null;
        }

        /// <summary>
        /// The level serves as both the table selector and the row key. GetUulockWeapon(2) returns
        /// the unlock_weapon of row 2 in the second table, while GetUulockWeapon(3) returns 0
        /// without any lookup.
        /// </summary>
        public static int GetUulockWeapon(int level)
        {
            if (level == 1)
            {
                ConfigMiniGame1 value =  GetMiniGame1(level);
                if (value != null)
                {
                    return value.unlock_weapon;
                }
            }else if (level == 2)
            {
                ConfigMiniGame2 value =  GetMiniGame2(level);
                if (value != null)
                {
                    return value.unlock_weapon;
                }
            }
            return 0;
        }

        /// <summary>
        /// Selects the table the same way as GetUulockWeapon but returns min_gold. 0 comes back
        /// both for an unsupported level and for a configured value of 0.
        /// </summary>
        public static int GetMinGold(int level)
        {
            if (level == 1)
            {
                ConfigMiniGame1 value =  GetMiniGame1(level);
                if (value != null)
                {
                    return value.min_gold;
                }
            }else if (level == 2)
            {
                ConfigMiniGame2 value =  GetMiniGame2(level);
                if (value != null)
                {
                    return value.min_gold;
                }
            }
            return 0;
        }
	}
}
