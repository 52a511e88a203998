/*
 * Holds the VIP and gun configuration received for the game as one shared instance.
 */
using System.Collections.Generic;

namespace Fish
{
    public class GameConfig
    {
        public Dictionary<int, string> vipConfig;
        public List<int> gunConfig;

        public static GameConfig inst = new GameConfig();

        public void SetGameVipConfig(Dictionary<int, string> config)
        {
            vipConfig = config;
        }

        public void SetGameGunConfig(List<int> config)
        {
            gunConfig = config;
            if (gunConfig != null)
            {
                // Sorts in place in ascending order, e.g. [300,100,200] becomes [100,200,300]. A
                // null list is stored as null.
                gunConfig.Sort((a, b) =>
                {
                    return a - b;
                });
            }
        }
    }
}
