/*
 * Loads room scene settings keyed by the fish farm name in the first column and returns them by
 * name, or null. Each scene holds a minimum bet, a maximum level, a minimum gold amount, unlock
 * text and a background music name.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        public class ConfigScene
        {
           public int     Min_Bet;
           public int     Max_LVL;
           public int     Min_Gold;          
           public string  FishFarm_Name; 
           public string  Unlock_Description;     
           public string  BGM;        
        }


        private Dictionary<string, ConfigScene> scene = new Dictionary<string, ConfigScene>();

        private void LoadScene()
        {	
        	var raw = LoadRawTable("ct_scene");

            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                // The key is the name string itself, so lookups must use the exact spelling and
                // case from the table.
                string FishFarm_Name = pair.Key;
                Dictionary<string, string> value = pair.Value;

                ConfigScene config = new ConfigScene();
                config.FishFarm_Name = FishFarm_Name;
                config.Unlock_Description = value["Unlock_Description"];                
                config.BGM = value["BGM"];                
                // The three numeric columns must be integers; a decimal or blank cell throws
                // FormatException.
                config.Min_Bet = int.Parse(value["Min_Bet"]);
                config.Max_LVL = int.Parse(value["Max_LVL"]);
                config.Min_Gold = int.Parse(value["Min_Gold"]);
                scene.Add(FishFarm_Name, config);
            }

        }

		//获取游戏房间配置表
        public static ConfigScene GetScene(string farmName)
        {  
            // A null farmName makes ContainsKey throw ArgumentNullException instead of returning
            // null.
            if (inst.scene.ContainsKey(farmName))
            {
                return inst.scene[farmName];
            }
            
            return null;
        }
    }
}
