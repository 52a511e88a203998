/*
 * Measures frame rate over two sliding windows of recent frame times, about one second and thirty
 * seconds long. Both rates are published through static fields every thirtieth frame.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class FPS : MonoBehaviour
    {
        List<float> frames1 = new List<float>();
        List<float> frames2 = new List<float>();

        public static float fps1 = 0;
        public static float fps2 = 0;

        private const float t1 = 1.0f;
        private const float t2 = 30.0f;

        float times1 = 0;
        float times2 = 0;

        string fps = "";

        void Update()
        {
            float df = Time.deltaTime;
            // Drops only the oldest entry per frame, so the window stays near one second. For
            // example, 60 deltas summing to 1.0 give fps1 = 60.
            if(times1 >= 1)
            {
                times1 -= frames1[0];
                frames1.RemoveAt(0);
            }
            frames1.Add(df);
            times1 += df;

            if(times2 >= t2)
            {
                times2 -= frames2[0];
                frames2.RemoveAt(0);
            }
            frames2.Add(df);
            times2 += df;

            if(Time.frameCount % 30 == 0)
            {
                fps1 = frames1.Count / times1;
                fps2 = frames2.Count / times2;
                fps = string.Format("{0:F1}/{1:F1}", fps1, fps2);
            }
        }

        void OnGUI()
        {
        }

    }
}
