/*
 * Loads weapon rows keyed by weapon id, each with a cost, a multiple, a float cool down, a bullet
 * speed, a name key and an addition. It offers lookups, plus stepping to the previous or next
 * weapon id present in the table. The single-value getters return 0 or an empty string when the
 * weapon has no row. GetWeaponName passes the stored name through Str, so the table holds a
 * language key.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Fish
{
    partial class Config
    {
        public class Weapon
        {
            public int weaponId;
            public int weaponCost;
            public int multiple;
            public float cooldown;
            public int bulletSpeed;
            public string weaponName;
            //add 加成
            public int addition;
        }

        private Dictionary<int, Weapon> weapons = new Dictionary<int, Weapon>();

        private void LoadWeapon()
        {
            var raw = LoadRawTable("ct_weapon");

            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                int weaponId = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                Weapon weapon = new Weapon
                {
                    weaponId = weaponId,
                    weaponCost = int.Parse(value["weapon_cost"]),
                    multiple = int.Parse(value["multiple"]),
                    cooldown = float.Parse(value["cool_down"], CultureInfo.InvariantCulture),
                    bulletSpeed = int.Parse(value["bullet_speed"]),
                    weaponName = value["weapon_name"],
                    addition = int.Parse(value["addition"]),
                };

                weapons.Add(weaponId, weapon);
            }
        }

        public static Weapon GetWeapon(int weaponId)
        {
            if (inst.weapons.ContainsKey(weaponId))
            {
                return inst.weapons[weaponId];
            }

            return null;
        }

        public static int GetPrevWeaponId(int weaponId)
        {
            // At or below the lower bound, the id comes back unchanged. Otherwise the loop below
            // decrements until it reaches a loaded id: with ids 1, 2 and 5 loaded, 5 steps to 2.
            // The loop ends only on a loaded id, so one must exist below the starting id.
            if (weaponId <= PlayerInfo.WeaponInfo.minWeaponId)
            {
                return weaponId;
            }

            while (!inst.weapons.ContainsKey(--weaponId)) ;

            return weaponId;
        }

        public static int GetNextWeaponId(int weaponId)
        {
            // Mirrors the previous-id step. At or above the upper bound the id is unchanged;
            // otherwise it increments until it reaches a loaded id, so with 1, 2 and 5 loaded, 2
            // steps to 5.
            if (weaponId >= PlayerInfo.WeaponInfo.maxWeaponId)
            {
                return weaponId;
            }

            while (!inst.weapons.ContainsKey(++weaponId)) ;

            return weaponId;
        }

        public static int GetWeaponCost(int weaponId)
        {
            Weapon weapon = GetWeapon(weaponId);
            if (weapon != null)
            {
                return weapon.weaponCost;
            }

            return 0;
        }

        public static int GetWeaponSpeed(int weaponId)
        {
            Weapon weapon = GetWeapon(weaponId);
            if (weapon != null)
            {
                return weapon.bulletSpeed;
            }

            return 0;
        }

        public static string GetWeaponName(int weaponId)
        {
            Weapon weapon = GetWeapon(weaponId);
            if (weapon != null)
            {
                // The name cell is a language key. Str returns the translated text, or the key
                // itself when the language table lacks it.
                return Str(weapon.weaponName);
            }

            return "";
        }

        public static int GetWeaponAddition(int weaponId)
        {
            Weapon weapon = GetWeapon(weaponId);
            if (weapon != null)
            {
                return weapon.addition;
            }

            return 0;
        }
    }
}
