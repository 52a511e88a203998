/*
 * Base for actions with a length. Leaf actions use GAction's progress path. Composites advance
 * their children by time: by the raw frame delta when linear, or by turning eased progress back
 * into time through Seek. consumed records the time already given to children, so Seek only hands
 * out the difference.
 */
using UnityEngine;

namespace Fish
{
    // 有时长的动作。组合动作（序列、并行、重复）按时间推进子动作；加了缓动时按缓动后的进度推进
    public abstract class GActionInterval : GAction
    {
        protected float consumed;

        protected virtual bool Composite
        {
            get { return false; }
        }

        protected virtual void StepChildren(float dt)
        {
        }

        public override void StartWithTarget(GameObject go)
        {
            base.StartWithTarget(go);
            consumed = 0;
        }

        public override void Step(float dt)
        {
            if (!Composite)
            {
                base.Step(dt);
                return;
            }
            elapsed += dt;
            if (ease == EaseType.Linear)
            {
                consumed += dt;
                StepChildren(dt);
            }
            else
            {
                Update(duration > 0 && !float.IsInfinity(duration) ? Mathf.Clamp(elapsed / duration, 0, 1) : 1);
            }
        }

        // 组合动作：把子动作推进到进度 t 对应的时间
        protected void Seek(float t)
        {
            // At progress 1 the target is pushed 0.0001 s past duration, so float rounding cannot
            // leave the last child just short of its end.
            float to = t >= 1 ? duration + 0.0001f : t * duration;
            // Children are never rewound; if eased progress moves backwards, nothing is stepped.
            if (to > consumed)
            {
                float dt = to - consumed;
                consumed = to;
                StepChildren(dt);
            }
        }
    }
}
