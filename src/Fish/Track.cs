/*
 * Loads the fish wave lists for each track: config "0" names one track file per line, and each of
 * those files, after its first line, holds rows of fish id, enter time, exit time and path id
 * separated by '|'. Lists are keyed by track name, a repeated name replaces the earlier list, and
 * GetWaves returns null for a name that was not loaded.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Fish
{
    public class Track
    {
        public class Wave
        {
            public int   fishResId;
            public float enterTime;
            public float exitTime;
            public int   pathId;
        }

        private static Dictionary<string, List<Wave>>   waves   = new Dictionary<string, List<Wave>>();

        public static void Init()
        {
            waves.Clear();
            string[] names     = Asset.LoadText("0", "config").Replace("\r", "").Split('\n');
            foreach (string name in names)
            {
                string[] strArray  = Asset.LoadText(name, "config").Replace("\r", "").Split('\n');
                List<Wave>  waves   = new List<Wave>();
                // Starts at 1 so the first line of each track file is never parsed as a wave.
                for (int i = 1; i < strArray.Length; ++i)
                {
                    string lineStr = strArray[i];
                    if (string.IsNullOrWhiteSpace(lineStr))
                        continue;
                    string[] items    = lineStr.Split('|');
                    Wave wave   = new Wave();
                    wave.fishResId = int.Parse(items[0]);
                    wave.enterTime = float.Parse(items[1], CultureInfo.InvariantCulture);
                    wave.exitTime  = float.Parse(items[2], CultureInfo.InvariantCulture);
                    wave.pathId    = int.Parse(items[3]);
                    waves.Add(wave);
                }
                // The local list hides the static field of the same name, which is why the store
                // goes through Track.waves.
                Track.waves[name]   = waves;
            }
        }

        public static void Reload()
        {
            Init();
        }

        public static List<Wave> GetWaves(string trackName)
        {
            if (waves.ContainsKey(trackName))
            {
                return waves[trackName];
            }
            return null;
        }
    }
}
