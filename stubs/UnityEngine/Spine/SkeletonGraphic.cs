// Stand-in for Spine.Unity's SkeletonGraphic: a UI graphic whose AnimationState advances each frame; draws nothing.
// The screen dump shows the animation playing on track 0.
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic, IDumpable
    {
        public AnimationState AnimationState { get; } = new AnimationState();
        public float timeScale = 1f;
        public bool freeze;

        protected virtual void Update()
        {
            if (!freeze) AnimationState.Update(Time.deltaTime * timeScale);
        }

        public string Dump()
        {
            var e = AnimationState.GetCurrent(0);
            return "Spine" + (e != null ? " " + e.Animation.Name : "");
        }
    }
}
