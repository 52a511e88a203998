/*
 * Base for zero-length actions. Each Step applies full progress, and the fired flag makes Fire run
 * once per start; IsDone reports that flag.
 */
using UnityEngine;

namespace Fish
{
    // 瞬时动作：第一次推进时执行一次
    public abstract class GActionInstant : GAction
    {
        bool fired;

        public override void StartWithTarget(GameObject go)
        {
            base.StartWithTarget(go);
            fired = false;
        }

        public override bool IsDone
        {
            get { return fired; }
        }

        public override void Step(float dt)
        {
            elapsed += dt;
            // elapsed still grows by dt, so a parent sequence treats the whole frame delta as
            // leftover time and passes it on.
            Update(1);
        }

        protected override void OnUpdate(float t)
        {
            if (fired)
                return;
            fired = true;
            Fire();
        }

        protected abstract void Fire();
    }
}
