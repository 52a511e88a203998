/*
 * Loads weapon unlock rows keyed by weapon id and returns a row by weapon id, or null. Each row
 * names the next weapon id, the unlock cost and the unlock award.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        public class WeaponUnlock
        {
            public int weaponId;
            public int nextWeaponId;
            public int unlockCost;
            public int unlockAward;
        }

        private Dictionary<int, WeaponUnlock> weaponUnlocks = new Dictionary<int, WeaponUnlock>();

        private void LoadWeaponUnlock()
        {
            var raw = LoadRawTable("ct_weapon_unlock");

            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                int weaponId = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                // nextWeaponId comes from the weapon_unlock column, so the header name and the
                // field name differ here.
                WeaponUnlock weaponUnlock = new WeaponUnlock
                {
                    weaponId = weaponId,
                    nextWeaponId = int.Parse(value["weapon_unlock"]),
                    unlockCost = int.Parse(value["unlock_cost"]),
                    unlockAward = int.Parse(value["unlock_award"]),
                };

                weaponUnlocks.Add(weaponId, weaponUnlock);
            }
        }

        /// <summary>
        /// Returns null for a weapon id with no row, or before Init has loaded the table.
        /// </summary>
        public static WeaponUnlock GetWeaponUnlock(int weaponId)
        {
            if (inst.weaponUnlocks.ContainsKey(weaponId))
            {
                return inst.weaponUnlocks[weaponId];
            }

            return null;
        }
    }
}
