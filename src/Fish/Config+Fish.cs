/*
 * Builds fish records from the fish table, keyed by resource id. Type, score, value, name and
 * priority are read straight from their columns, with the two float columns parsed under
 * InvariantCulture. Three comma-separated columns are split into integer arrays for money effects,
 * death effects and score multiples. For an unknown id, GetFish returns null and GetFishPriority
 * returns 0.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Fish
{
    partial class Config
    {
        public class Fish
        {
            public int fishResId;
            public string fishName;
            public int fishType;
            public int score;
            public float fishValue;            
            public int[] moneyEffect;
            public int[] dieEffect;
            //add 子弹产生的效果（头像，得分...）
            public int[] scoreMultiples;

            public float priority;
        }

        private Dictionary<int, Fish> fishes = new Dictionary<int, Fish>();

        private void LoadFish()
        {
        	var raw = LoadRawTable("ct_fish");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                int fishResId = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                Fish fish = new Fish
                {
                    fishResId = fishResId,
                    fishType = int.Parse(value["fish_type"]),
                    score = int.Parse(value["score"]),
                    fishValue = float.Parse(value["value"], CultureInfo.InvariantCulture),
                    fishName = value["fish_name"],
                    priority = float.Parse(value["priority"], CultureInfo.InvariantCulture),
                };

                // Splits on commas and then parses each piece, so "3,5,7" becomes {3, 5, 7}. An
                // empty cell splits into one empty string, which int.Parse rejects, so each of
                // these columns needs at least one number. Spaces around a number are accepted by
                // int.Parse.
                string[] moneyEffectStr = value["coin_effect"].Split(',');
                int[] moneyEffect = new int[moneyEffectStr.Length];
                for (int i = 0; i < moneyEffect.Length; i++)
                {
                    moneyEffect[i] = int.Parse(moneyEffectStr[i]);
                }

                fish.moneyEffect = moneyEffect;

                // The death_effect column goes through the same conversion as the money effects.
                string[] dieEffectStr = value["death_effect"].Split(',');
                int[] dieEffect = new int[dieEffectStr.Length];
                for (int i = 0; i < dieEffect.Length; i++)
                {
                    dieEffect[i] = int.Parse(dieEffectStr[i]);
                }
                fish.dieEffect = dieEffect;

                string[] scoreMultiplesStr = value["float_score"].Split(',');
                int[] scoreMultiples = new int[scoreMultiplesStr.Length];
                for (int i = 0; i < scoreMultiples.Length; i++)
                {
                    scoreMultiples[i] = int.Parse(scoreMultiplesStr[i]);
                }

                fish.scoreMultiples = scoreMultiples;

                fishes.Add(fishResId, fish);
            }
        }

        public static Fish GetFish(int fishResId)
        {
            if (inst.fishes.ContainsKey(fishResId))
            {
                return inst.fishes[fishResId];
            }
            
            return null;
        }

        /// <summary>
        /// Returns 0 when the fish is missing, which cannot be told apart from a fish whose
        /// priority is configured as 0.
        /// </summary>
        public static float GetFishPriority(int fishResId)
        {
            if (inst.fishes.ContainsKey(fishResId))
            {
                return inst.fishes[fishResId].priority;
            }

            return 0;
        }
    }
}
