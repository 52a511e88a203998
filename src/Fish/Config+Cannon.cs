/*
 * Turns each row of the turret table into a Cannon record keyed by its numeric crg_id and answers
 * lookups by that id. Icons, audio clips, bullet prefabs and their node names stay as raw strings;
 * only item_id and time_limit are parsed as integers. GetCannon returns null for an id the table
 * did not define, and for every id before Init has run.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        public class Cannon
        {
            public int crg_id;
            public string weapon_icon;
            public string weapon_key;
            public string weapon2_key;
            public int item_id;
            public int time_limit;
            public string name;
            public string obtain;
            public string fire_audio;
            public string fury_audio;
            public string fire_bullet;
            public string fury_bullet;
            public string fire_bullet_node;
            public string fury_bullet_node;
        }

        private Dictionary<int, Cannon> cannons = new Dictionary<int, Cannon>();

        private void LoadCannon()
        {
        	var raw = LoadRawTable("ct_paotai");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                // Each column is read by its exact header name. A renamed or missing column
                // therefore throws KeyNotFoundException for the whole table rather than leaving
                // one field empty.
                int crg_id = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                Cannon dValue = new Cannon();
                dValue.crg_id = crg_id;
                dValue.weapon_icon = value["weapon_icon"];
                dValue.weapon_key = value["weapon_key"];
                dValue.weapon2_key = value["weapon2_key"];
                dValue.item_id = int.Parse(value["item_id"]);
                dValue.time_limit = int.Parse(value["time_limit"]);
                dValue.name = value["name"];
                dValue.obtain = value["obtain"];
                dValue.fire_audio = value["fire_audio"];
                dValue.fury_audio = value["fury_audio"];
                dValue.fire_bullet = value["fire_bullet"];
                dValue.fury_bullet = value["fury_bullet"];
                dValue.fire_bullet_node = value["fire_bullet_node"];
                dValue.fury_bullet_node = value["fury_bullet_node"];
                // inst is the instance this method is being called on during Init, so the record
                // lands in the same dictionary that GetCannon later reads.
                inst.cannons.Add(crg_id, dValue);
            }
        }

        public static Cannon GetCannon(int cannonId)
        {
            if (inst.cannons.ContainsKey(cannonId))
            {
                return inst.cannons[cannonId];
            }
            
            return null;
        }
    }
}
