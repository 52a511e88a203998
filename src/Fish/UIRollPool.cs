/*
 * Counts a Text label up toward a number one step per frame, formatted through
 * Utils.GetGainNumberString. Init sets the start value, Set changes the target and step size, and
 * Update adds step to curr each frame and shows it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class UIRollPool : MonoBehaviour
    {
        Text pool;
        private long curr;
        private long next;
        private long step;
        private bool reset;

        public void Init(long value)
        {
            curr = next = value;
            step = 1000 / Application.targetFrameRate;
        }

        public void Set(long value)
        {
            next = value;
            if (next > curr)
            {
                step = 2000 / Application.targetFrameRate;
                return;
            }

            if (next == curr)
            {
                step = 1000 / Application.targetFrameRate;
            }
            else
            {
                // A lower target restarts the count from 0 with a step sized to reach it in about
                // one second; at 60 fps, 6000 gives step 100, and once curr+step reaches 6000 the
                // step drops back to 1000/60 = 16.
                curr = 0;
                next = value;
                step = next / Application.targetFrameRate;
                reset = true;
            }
        }

        void Start()
        {
            pool = GetComponent<Text>();
        }

        void Update()
        {
            if (reset && curr + step >= next)
            {
                step = 1000 / Application.targetFrameRate;
                reset = false;
            }

            curr += step;
            pool.text = Utils.GetGainNumberString(curr);
        }
    }
}
