/*
 * Builds card records from the card table, keyed by card id, and returns them by id, with null for
 * an unknown id. Star and type are parsed as integers, while icon, name and description keep the
 * raw cell text.
 */
using System.Collections.Generic;

/// <summary>
/// 卡片表 config
/// </summary>
namespace Fish
{
    partial class Config
    {
        public class ConfigCardSys
        {
            public int card_id;
            public int card_star;
            public int card_type;
            public string card_icon;
            public string card_name;
            public string card_description;
        }

        private Dictionary<int, ConfigCardSys> configCardSys = new Dictionary<int, ConfigCardSys>();

        private void LoadCardSys()
        {
            var raw = LoadRawTable("ct_cardsys");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                // The key column doubles as card_id. If two rows produce the same integer id, Add
                // throws and the load stops.
                int cardId = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;
                ConfigCardSys item = new ConfigCardSys
                {
                    card_id = cardId,
                    card_star = int.Parse(value["card_star"]),
                    card_type = int.Parse(value["card_type"]),
                    card_icon = value["card_icon"],
                    card_name = value["card_name"],
                    card_description = value["card_description"],
                };
                    
                inst.configCardSys.Add(cardId, item);
            }
        }

        /// <summary>
        /// The argument is looked up against the card id key. The shared record is returned, so any
        /// edit a caller makes to it is seen by every later caller.
        /// </summary>
        public static ConfigCardSys GetCardSys(int itemId)
        {
            if (inst.configCardSys.ContainsKey(itemId))
            {
                return inst.configCardSys[itemId];
            }
            
            return null;
        }
    }
}
