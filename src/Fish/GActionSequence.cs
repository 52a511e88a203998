/*
 * Runs child actions one after another on the same target. StepChildren starts a child only when
 * it becomes current and steps it. When that child finishes, its overshoot goes to the next child
 * in the same call. cur and curStarted keep the place between frames, and duration is the sum of
 * the children's durations.
 */
using UnityEngine;

namespace Fish
{
    // 顺序执行：前一个结束后剩余的时间接着给下一个
    public class GActionSequence : GActionInterval
    {
        GAction[] actions = new GAction[0];
        int cur;
        bool curStarted;

        public static GActionSequence Create(params GAction[] actions)
        {
            GActionSequence seq = new GActionSequence();
            seq.actions = actions;
            foreach (GAction a in actions)
                seq.duration += a.duration;
            return seq;
        }

        public static GActionSequence CreateWithTwoActions(GAction one, GAction two)
        {
            return Create(one, two);
        }

        protected override bool Composite
        {
            get { return true; }
        }

        public override bool IsDone
        {
            get { return cur >= actions.Length; }
        }

        public override void StartWithTarget(GameObject go)
        {
            base.StartWithTarget(go);
            cur = 0;
            curStarted = false;
        }

        protected override void StepChildren(float dt)
        {
            // running is checked again on each pass, because a child's callback can stop this
            // sequence.
            while (cur < actions.Length && running)
            {
                GAction a = actions[cur];
                if (!curStarted)
                {
                    a.StartWithTarget(target);
                    curStarted = true;
                }
                a.Step(dt);
                if (!a.IsDone)
                    return;
                a.Stop();
                // Leftover time flows on. For example, children of 0.3 s and 0.5 s with a 0.4 s
                // frame finish the first and give 0.1 s to the second, while an instant child
                // passes on the whole delta. Max(0) stops rounding from producing negative time.
                dt = Mathf.Max(0, a.elapsed - a.duration);
                cur++;
                curStarted = false;
            }
        }

        protected override void OnUpdate(float t)
        {
            Seek(t);
        }

        public override void Stop()
        {
            base.Stop();
            // Only a child that has already started is stopped; later children never started.
            if (cur < actions.Length && curStarted)
                actions[cur].Stop();
        }

        public override GAction Clone()
        {
            GAction[] copy = new GAction[actions.Length];
            for (int i = 0; i < actions.Length; i++)
                copy[i] = actions[i].Clone();
            // Children are deep-cloned, so the copy shares no running state with this sequence.
            return CopyEase(Create(copy));
        }
    }
}
