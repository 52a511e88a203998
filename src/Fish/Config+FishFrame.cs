/*
 * Loads animation frame data per fish resource id. Each record holds float delays for normal, fast
 * and catch playback, plus frame index lists for the normal and catch animations parsed from
 * comma-separated cells. GetFishFrame returns the whole record, while NormalFrames and CatchFrames
 * each return one array. All three give null for an id with no row.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Fish
{
    partial class Config
    {
        public class FishFrame
        {
            public int fishResId;
            public int[] normalFrames;
            public float normalDelay;
            public float fastDelay;
            public int[] catchFrames;
            public float catchDelay;
        }

        private Dictionary<int, FishFrame> fishFrames = new Dictionary<int, FishFrame>();

        private void LoadFishFrame()
        {
        	var raw = LoadRawTable("ct_fish_frame");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                int fishResId = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                FishFrame fishFrame = new FishFrame
                {
                    fishResId = fishResId,
                    
                    normalDelay = float.Parse(value["normal_delay"], CultureInfo.InvariantCulture),
                    fastDelay = float.Parse(value["fast_delay"], CultureInfo.InvariantCulture),
                    
                    catchDelay = float.Parse(value["catch_delay"], CultureInfo.InvariantCulture),
                };

                // "0,1,2,3" becomes {0, 1, 2, 3}. An empty cell becomes one empty piece that
                // int.Parse rejects, so every row needs at least one frame.
                string[] normalFramesStr = value["normal_frames"].Split(',');
                int[] normalFrames = new int[normalFramesStr.Length];
                for (int i = 0; i < normalFrames.Length; i++)
                {
                    normalFrames[i] = int.Parse(normalFramesStr[i]);
                }
                fishFrame.normalFrames = normalFrames;

                // Catch frames are parsed the same way and stored separately, so the two arrays
                // may differ in length.
                string[] catchFramesStr = value["catch_frames"].Split(',');
                int[] catchFrames = new int[catchFramesStr.Length];
                for (int i = 0; i < catchFrames.Length; i++)
                {
                    catchFrames[i] = int.Parse(catchFramesStr[i]);
                }
                fishFrame.catchFrames = catchFrames;

                fishFrames.Add(fishResId, fishFrame);
            }
        }

        public static FishFrame GetFishFrame(int fishResId)
        {
            if (inst.fishFrames.ContainsKey(fishResId))
            {
                return inst.fishFrames[fishResId];
            }
            
            return null;
        }

        /// <summary>
        /// Returns the stored array itself. A caller that writes into it changes the frames every
        /// other caller sees until Init reloads the table.
        /// </summary>
        public static int[] NormalFrames(int fishResId)
        {
            if (inst.fishFrames.ContainsKey(fishResId))
            {
                return inst.fishFrames[fishResId].normalFrames;
            }
            
            return null;
        }

        /// <summary>
        /// Null here means the fish has no frame row at all; a loaded row always yields a non-empty
        /// array.
        /// </summary>
        public static int[] CatchFrames(int fishResId)
        {
            if (inst.fishFrames.ContainsKey(fishResId))
            {
                return inst.fishFrames[fishResId].catchFrames;
            }
            
            return null;
        }
    }
}
