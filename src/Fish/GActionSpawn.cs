/*
 * Runs two actions in parallel on the same target and finishes when both have finished; longer
 * lists become a nested tree of pairs. Both children start together and receive the same time on
 * each StepChildren call. A child that finishes is stopped and skipped from then on.
 */
using UnityEngine;

namespace Fish
{
    // 同时执行：两个动作都结束才结束（多个动作时两两嵌套）
    public class GActionSpawn : GActionInterval
    {
        public GAction _one;
        public GAction _two;

        public static GActionSpawn Create(params GAction[] actions)
        {
            // With no actions, two zero-length delays are paired instead.
            if (actions.Length == 0)
                return CreateWithTwoActions(GAction.DelayTime(0), GAction.DelayTime(0));
            GAction prev = actions[0];
            for (int i = 1; i < actions.Length - 1; i++)
                prev = CreateWithTwoActions(prev, actions[i]);
            // For example, [a, b, c, d] becomes Spawn(Spawn(Spawn(a, b), c), d). A single action
            // is paired with a zero-length delay.
            return CreateWithTwoActions(prev, actions.Length > 1 ? actions[actions.Length - 1] : GAction.DelayTime(0));
        }

        public static GActionSpawn CreateWithTwoActions(GAction one, GAction two)
        {
            GActionSpawn spawn = new GActionSpawn();
            spawn._one = one;
            spawn._two = two;
            // The longer child sets the length.
            spawn.duration = Mathf.Max(one.duration, two.duration);
            return spawn;
        }

        protected override bool Composite
        {
            get { return true; }
        }

        public override bool IsDone
        {
            get { return _one.IsDone && _two.IsDone; }
        }

        public override void StartWithTarget(GameObject go)
        {
            base.StartWithTarget(go);
            _one.StartWithTarget(go);
            _two.StartWithTarget(go);
        }

        protected override void StepChildren(float dt)
        {
            StepOne(_one, dt);
            StepOne(_two, dt);
            if (IsDone)
                elapsed = Mathf.Max(elapsed, duration);
        }

        void StepOne(GAction a, float dt)
        {
            // Checking running means that if the first child's callback stops the spawn, the
            // second child is not stepped.
            if (a.IsDone || !running)
                return;
            a.Step(dt);
            if (a.IsDone)
                a.Stop();
        }

        protected override void OnUpdate(float t)
        {
            Seek(t);
        }

        public override void Stop()
        {
            base.Stop();
            _one.Stop();
            _two.Stop();
        }

        public override GAction Clone()
        {
            return CopyEase(CreateWithTwoActions(_one.Clone(), _two.Clone()));
        }
    }
}
