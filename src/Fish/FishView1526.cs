/*
 * Init picks an animation stage index from how long the fish has been on screen, using server
 * elapsed time minus enterTime.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 土千年（5倍boss）
    /// </summary>
    public class FishView1526 : FishView
    {
       
        private int animIndex;
        private float serverTimeElapse;
        private float fishEnterTime;

        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId)
        {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);

            serverTimeElapse = (float) Utils.GetServerTimeElapse(frozenTime);
            fishEnterTime = (float) enterTime;

            var dTime = serverTimeElapse - fishEnterTime;
            // The thresholds are checked in rising order, so the last one passed wins: 10 s gives
            // stage 1, 25 s gives stage 2 and 31 s gives stage 3, while under 4.06 s keeps 0.
            if (dTime > 4.06f)
            {
                animIndex = 1;
            }

            if (dTime > 22.99f)
            {
                animIndex = 2;
            }

            if (dTime > 30.73f)
            {
                animIndex = 3;
            }
        }
        

        void Update()
        {
        }
        
    }
}
