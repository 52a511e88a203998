/*
 * Reads the weapon upgrade table into Forge records keyed by the current weapon id and returns
 * them by weapon id, or null. Each record holds the unlocked weapon, the weapon level, diamond and
 * crystal costs, an eldstone count and a score multiple.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        public class Forge
        {
            public int current_weapon;
            public int weapon_unlock;
            public int weapon_lvl;
            public int diamond;
            public int purplecrystal;
            public int bluecrystal;
            public int yellowcrystal;
            public int redcrystal;
            public int rawcrystal;
            public int eldstone;
            public int score_multiple;
        }

        private Dictionary<int, Forge> forges = new Dictionary<int, Forge>();

        private void LoadForge()
        {
        	var raw = LoadRawTable("ct_weapon_upgrade");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                // The key column is the current weapon; weapon_unlock is a separate column read
                // below.
                int current_weapon = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                // Each cost column must hold an integer. A blank cell throws FormatException and
                // stops Init from loading the remaining tables.
                Forge forge = new Forge
                {
                    current_weapon = current_weapon,
                    
                    weapon_unlock = int.Parse(value["weapon_unlock"]),
                    weapon_lvl = int.Parse(value["weapon_lvl"]),
                    
                    diamond = int.Parse(value["diamond"]),
                    purplecrystal = int.Parse(value["purplecrystal"]),
                    bluecrystal = int.Parse(value["bluecrystal"]),
                    yellowcrystal = int.Parse(value["yellowcrystal"]),
                    redcrystal = int.Parse(value["redcrystal"]),
                    eldstone = int.Parse(value["eldstone"]),
                    score_multiple = int.Parse(value["score_multiple"]),
                };

                forges.Add(current_weapon, forge);
            }
        }

        /// <summary>
        /// A missing weapon id gives null, so the result must be checked before any cost is read.
        /// </summary>
        public static Forge GetForge(int weaponId)
        {
            if (inst.forges.ContainsKey(weaponId))
            {
                return inst.forges[weaponId];
            }
            
            return null;
        }
    }
}
