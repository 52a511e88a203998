using UnityEngine;
using Spine.Unity;

namespace Fish
{
    /// <summary>
    /// Loop restarts every SkeletonGraphic under this object, including its own. Each plays start,
    /// with standby queued at delay 0 to follow once start has played through, and then loops. The
    /// first Animator found jumps to state Show2.
    /// </summary>
    public class UIWing : MonoBehaviour
    {
        public void Loop()
        {
            SkeletonGraphic[] wings = GetComponentsInChildren<SkeletonGraphic>();
            if (wings != null)
            {
                for (int i = 0, max = wings.Length; i < max; i++)
                {
                    SkeletonGraphic spine = wings[i];
                    spine.AnimationState.SetAnimation(0, "start", true);
                    spine.AnimationState.AddAnimation(0, "standby", true, 0);
                }
            }
            Animator animator = GetComponentInChildren<Animator>();
            if (animator != null)
            {
                animator.Play("Show2");
            }
        }
    }
}
