/*
 * Loads expression entries keyed by expression id and exposes both a single lookup and the whole
 * dictionary. Each entry holds a type, two charm increase values, a cost, an icon and text.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        public class ConfigExperssion
        {
            public int expression_id;
            public int expression_type;          
            public int increase_othercharm;           
            public int increase_owncharm;
            public int expression_cost;
            public string expression_icon;                    
            public string expression_text;        
        }


        private Dictionary<int, ConfigExperssion> experssion = new Dictionary<int, ConfigExperssion>();

        private void LoadExperssion()
        {	
        	var raw = LoadRawTable("ct_experssion");

            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                int expression_id = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                ConfigExperssion config = new ConfigExperssion();
                config.expression_id = expression_id;
                config.expression_type = int.Parse(value["expression_type"]);
                config.increase_othercharm = int.Parse(value["increase_othercharm"]);
                // Fields are assigned in a different order from the class declaration. This does
                // not matter, because each one reads its own named column.
                config.expression_cost = int.Parse(value["expression_cost"]);
                config.expression_icon = value["expression_icon"];
                config.increase_owncharm = int.Parse(value["increase_owncharm"]);
                config.expression_text = value["expression_text"];

                experssion.Add(expression_id, config);
            }

        }

		//获取表情
        public static ConfigExperssion GetExperssionById(int index)
        {  
            if (inst.experssion.ContainsKey(index))
            {
                return inst.experssion[index];
            }
            
            return null;
        }
        /// <summary>
        /// Hands out the live dictionary, not a copy. A caller that adds or removes entries changes
        /// what GetExperssionById returns until the next Init replaces the dictionary.
        /// </summary>
        public static Dictionary<int, ConfigExperssion> GetExperssion()
        {  
            return inst.experssion;
        }

    }
}
