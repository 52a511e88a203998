/*
 * Loads skill rows keyed by skill id, with duration, cool_down, cost and used_weapon parsed as
 * integers. It returns the whole skill, or just its cost or its weapon id.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        public class Skill
        {
            public int skillId;
            public int duration;
            public int cooldown;
            public int cost;
            public int weaponId;
        }

        private Dictionary<int, Skill> skills = new Dictionary<int, Skill>();

        private void LoadSkill()
        {
        	var raw = LoadRawTable("ct_skill");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                int skillId = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                Skill skill = new Skill
                {
                    skillId = skillId,
                    duration = int.Parse(value["duration"]),
                    cooldown = int.Parse(value["cool_down"]),
                    cost = int.Parse(value["cost"]),
                    weaponId = int.Parse(value["used_weapon"]),
                };

                skills.Add(skillId, skill);
            }
        }

        /// <summary>
        /// Returns null before Init, or for an unknown id.
        /// </summary>
        public static Skill GetSkill(int skillId)
        {
            if (inst.skills.ContainsKey(skillId))
            {
                return inst.skills[skillId];
            }

            return null;
        }

        /// <summary>
        /// Returns 0 for an unknown skill, which a caller cannot tell apart from a skill that costs
        /// 0.
        /// </summary>
        public static int GetSkillCost(int skillId)
        {
            if (inst.skills.ContainsKey(skillId))
            {
                return inst.skills[skillId].cost;
            }

            return 0;
        }

        /// <summary>
        /// Falls back to 0 when the skill has no row; otherwise returns the weapon id read from
        /// used_weapon.
        /// </summary>
        public static int GetSkillWeapon(int skillId)
        {
            if (inst.skills.ContainsKey(skillId))
            {
                return inst.skills[skillId].weaponId;
            }

            return 0;
        }
    }
}
