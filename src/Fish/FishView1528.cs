/*
 * Fish view that crossfades to special01 at two points in its time on screen. Init sets the
 * starting stage from elapsed server time, so a fish that joins late skips transitions already
 * passed. Update moves a local copy of that time forward each frame and fires each pending
 * transition once.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 鱼：土千年
    /// </summary>
    public class FishView1528 : FishView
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
            if (dTime > 5.31f)
            {
                animIndex = 1;
            }

            if (dTime > 21.09f)
            {
                animIndex = 2;
            }
        }

        void Update()
        {
            serverTimeElapse += Time.deltaTime;

            var dTime = serverTimeElapse - fishEnterTime;

            // animIndex gates each transition so it fires once, and the return means there is at
            // most one crossfade per frame.
            if (dTime > 3.31f && animIndex < 1)
            {
                animIndex++;

                animatorBone.CrossFade("special01", 0.5f);
                return;
            }

            if (dTime > 21.09f && animIndex < 2)
            {
                animIndex++;

                animatorBone.CrossFade("special01", 0.5f);
                return;
            }
        }
    }
}
