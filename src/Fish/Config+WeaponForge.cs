/*
 * Loads weapon forge rows keyed by weapon id and returns the row for a weapon, or null. Each row
 * holds a multiple, a rate, diamond and coloured crystal costs, a raw count and a score multiple.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        public class WeaponForge
        {
            public int weaponId;
            public int multiple;
            public int rate;
            public int diamond;
            public int purple;
            public int blue;
            public int yellow;
            public int red;
            public int raw;
            public int scoreMultiple;
        }

        private Dictionary<int, WeaponForge> weaponForges = new Dictionary<int, WeaponForge>();

        private void LoadWeaponForge()
        {
            var raw = LoadRawTable("ct_weapon_forge");

            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                int weaponId = int.Parse(pair.Key);
                // Each of the nine value columns is parsed as an integer, so a blank cell throws
                // FormatException and stops Init.
                Dictionary<string, string> value = pair.Value;

                // Inside the object initializer, raw names the WeaponForge field, filled from the
                // "raw" column. It is separate from the local variable raw that holds the whole
                // table.
                WeaponForge weaponForge = new WeaponForge
                {
                    weaponId = weaponId,
                    multiple = int.Parse(value["multiple"]),
                    rate = int.Parse(value["rate"]),
                    diamond = int.Parse(value["diamond"]),
                    purple = int.Parse(value["purple"]),
                    blue = int.Parse(value["blue"]),
                    yellow = int.Parse(value["yellow"]),
                    red = int.Parse(value["red"]),
                    raw = int.Parse(value["raw"]),
                    scoreMultiple = int.Parse(value["score_multiple"]),
                };

                weaponForges.Add(weaponId, weaponForge);
            }
        }

        public static WeaponForge GetWeaponForge(int weaponId)
        {
            if (inst.weaponForges.ContainsKey(weaponId))
            {
                return inst.weaponForges[weaponId];
            }

            return null;
        }
    }
}
