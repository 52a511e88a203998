/*
 * Fish view that syncs its move animation to path progress on Init and pauses a separate effect
 * animator while frozen. Freeze and Unfreeze call the base first, then set effectAnimator's speed
 * to 0 or 1, so the effect stops and resumes together with the fish.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 鱼：金元宝
    /// </summary>
    public class FishView1508 : FishView
    {
        public Animator effectAnimator;

        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId)
        {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);
            var serverTimeElapse = (float)Utils.GetServerTimeElapse(frozenTime);
            var path = Path.Get(pathId);
            var totalTime = path.times[path.times.Count - 1];
            var runTime = (float)((serverTimeElapse - enterTime) / totalTime);
            animatorBone.Play("move", 0, runTime);
        }

        public override void Freeze()
        {
            base.Freeze();

            effectAnimator.speed = 0;
        }

        public override void Unfreeze()
        {
            base.Unfreeze();

            effectAnimator.speed = 1;
        }
    }
}
