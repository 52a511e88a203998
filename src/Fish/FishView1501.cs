/*
 * On Init, starts the Walk animation at a normalized offset equal to the share of the path already
 * elapsed, so a fish that joins mid-path shows the matching pose; for example, 12 s elapsed on a
 * 40 s path starts the clip at 0.3.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 鱼：黄金猪猪
    /// </summary>
    public class FishView1501 : FishView
    {
        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId)
        {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);
            var serverTimeElapse = (float)Utils.GetServerTimeElapse(frozenTime);
            var path = Path.Get(pathId);
            var totalTime = path.times[path.times.Count - 1];
            var runTime = (float)((serverTimeElapse - enterTime) / totalTime);
            animatorBone.Play("Walk", 0, runTime);
        }
    }
}
