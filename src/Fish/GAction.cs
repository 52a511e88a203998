/*
 * Tween-style actions that change a GameObject's transform, UI colour, visibility or lifetime over
 * time. A caller builds an action with the static factories. GActionRunner then calls
 * StartWithTarget once and Step every frame. Step turns elapsed time into 0–1 progress, Update
 * passes that through the easing curve, and each subclass's OnUpdate applies the eased value.
 * Subclasses capture their start values in StartWithTarget, so an action that is started again
 * animates from wherever the target is at that moment. Clone builds a fresh, unstarted copy that
 * keeps the same ease.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    // 动作（仿 cocos2d 的 Action）：由 GameObjectExtension.RunAction 挂到物体上，每帧按 Time.deltaTime 推进。
    // Update(t) 的 t 为 0~1 的进度，先经过缓动曲线再作用到物体上。
    public abstract class GAction
    {
        /// <summary>
        /// Length in seconds. Instant actions leave it at 0, and RepeatForever sets it to positive
        /// infinity.
        /// </summary>
        public float duration;
        protected GameObject target;
        /// <summary>
        /// Seconds added by Step since the last StartWithTarget. Composites read elapsed − duration
        /// from a finished child as the leftover time to give the next one.
        /// </summary>
        protected internal float elapsed;
        protected EaseType ease = EaseType.Linear;
        /// <summary>
        /// True from StartWithTarget until Stop. GActionRunner.Run clones the action instead of
        /// restarting it while this is set.
        /// </summary>
        internal bool running;

        /// <summary>
        /// Resets progress, so any earlier run's time is lost. Overrides call this first and then
        /// capture their start values from the target.
        /// </summary>
        public virtual void StartWithTarget(GameObject go)
        {
            target = go;
            elapsed = 0;
            running = true;
        }

        public virtual void Stop()
        {
            running = false;
        }

        public virtual bool IsDone
        {
            // With duration 0 this is true at once, so such an action finishes on its first Step.
            get { return elapsed >= duration; }
        }

        // 推进 dt 秒
        public virtual void Step(float dt)
        {
            elapsed += dt;
            // Progress is elapsed/duration clamped to 0–1. For example, duration 2 and elapsed 0.5
            // give 0.25, and an overshoot to 2.3 s still gives 1. Zero duration jumps straight to
            // 1 and never divides by zero.
            Update(duration > 0 ? Mathf.Clamp(elapsed / duration, 0, 1) : 1);
        }

        public void Update(float t)
        {
            // The curve is applied here, so every OnUpdate receives eased progress rather than raw
            // time.
            OnUpdate(Easing.Apply(ease, t));
        }

        protected abstract void OnUpdate(float t);

        public abstract GAction Clone();

        /// <summary>
        /// Returns the same instance, so it can be chained onto a factory call, e.g. MoveTo(d,
        /// pos).Ease(type).
        /// </summary>
        public GAction Ease(EaseType type)
        {
            ease = type;
            return this;
        }

        /// <summary>
        /// Clone overrides pass their new copy through this, so a cloned action keeps the
        /// original's curve.
        /// </summary>
        protected GAction CopyEase(GAction a)
        {
            a.ease = ease;
            return a;
        }

        #region 创建
        public static GAction Sequence(params GAction[] actions)
        {
            return GActionSequence.Create(actions);
        }

        public static GAction Spawn(params GAction[] actions)
        {
            return GActionSpawn.Create(actions);
        }

        public static GAction DelayTime(float d)
        {
            return new Delay(d);
        }

        public static GAction CallFunc(Action func)
        {
            return new Call(func);
        }

        // Vector2 只改 x、y，保留 z
        public static GAction MoveTo(float d, Vector2 pos)
        {
            // The Vector2 becomes a Vector3 with z 0, and keepZ then puts the start z back, so
            // depth is left unchanged.
            return new Move(d, pos, false, true);
        }

        public static GAction MoveTo(float d, Vector3 pos)
        {
            return new Move(d, pos, false, false);
        }

        public static GAction MoveBy(float d, Vector2 delta)
        {
            return new Move(d, delta, true, true);
        }

        public static GAction MoveBy(float d, Vector3 delta)
        {
            return new Move(d, delta, true, false);
        }

        /// <summary>
        /// sz defaults to 1, so a two-argument call sets the z scale to 1 rather than keeping the
        /// current value.
        /// </summary>
        public static GAction ScaleTo(float d, float sx, float sy, float sz = 1)
        {
            return new Scale(d, new Vector3(sx, sy, sz), false);
        }

        // 在起始缩放上乘以倍数
        public static GAction ScaleBy(float d, float sx, float sy, float sz = 1)
        {
            // Each start component is multiplied. For example, start (2, 2, 1) with ScaleBy(d,
            // 0.5f, 0.5f) ends at (1, 1, 1).
            return new Scale(d, new Vector3(sx, sy, sz), true);
        }

        // 绕 z 轴转 angle 度
        public static GAction RotateBy(float d, float angle)
        {
            return new Rotate(d, angle);
        }

        // 透明度，含子节点
        public static GAction FadeTo(float d, float alpha)
        {
            return new Alpha(d, alpha);
        }

        // 同 FadeTo
        public static GAction BlendTo(float d, float alpha)
        {
            return new Alpha(d, alpha);
        }

        public static GAction TintTo(float d, float r, float g, float b)
        {
            return new GActionTintTo(d, r, g, b);
        }

        public static GAction Show()
        {
            // Show has its own class while Hide uses Visible(false); both end in SetActive on the
            // target.
            return new GActionShow();
        }

        public static GAction Hide()
        {
            return new Visible(false);
        }

        public static GAction RemoveSelf()
        {
            // Destroys the whole target GameObject, including the GActionRunner on it.
            return new Remove();
        }

        public static GAction Repeat(GAction action, long times)
        {
            // Duration becomes inner.duration × times. When times is 0, the inner action is never
            // started and the repeat is done at once.
            return new RepeatAction(action, times);
        }

        public static GAction RepeatForever(GAction action)
        {
            // A negative count marks endless repetition, so IsDone stays false and the action runs
            // until it is stopped.
            return new RepeatAction(action, -1);
        }

        // 受击闪红
        public static GAction Flash()
        {
            // Tints toward red for 0.1 s and then to white for 0.1 s. The second step always ends
            // at (1, 1, 1), not at the colour the graphics had before.
            return Sequence(TintTo(0.1f, 1, 0.45f, 0.45f), TintTo(0.1f, 1, 1, 1));
        }
        #endregion

        #region 具体动作
        class Delay : GActionInterval
        {
            public Delay(float d) { duration = d; }
            /// <summary>
            /// Only the passage of time matters here; nothing is applied to the target.
            /// </summary>
            protected override void OnUpdate(float t) { }
            public override GAction Clone() { return CopyEase(new Delay(duration)); }
        }

        class Call : GActionInstant
        {
            Action func;
            public Call(Action func) { this.func = func; }
            protected override void Fire() { func?.Invoke(); }
            /// <summary>
            /// The copy shares the same delegate, and no ease is copied.
            /// </summary>
            public override GAction Clone() { return new Call(func); }
        }

        class Visible : GActionInstant
        {
            bool show;
            public Visible(bool show) { this.show = show; }
            protected override void Fire() { target.SetActive(show); }
            public override GAction Clone() { return new Visible(show); }
        }

        class Remove : GActionInstant
        {
            protected override void Fire() { UnityEngine.Object.Destroy(target); }
            public override GAction Clone() { return new Remove(); }
        }

        class Move : GActionInterval
        {
            Vector3 value, from;
            bool relative, keepZ;
            public Move(float d, Vector3 value, bool relative, bool keepZ)
            {
                duration = d;
                this.value = value;
                this.relative = relative;
                this.keepZ = keepZ;
            }
            public override void StartWithTarget(GameObject go)
            {
                base.StartWithTarget(go);
                // The position is read at start, so a MoveBy offsets from where the object is when
                // the action begins, not where it was when the action was built.
                from = go.transform.localPosition;
            }
            protected override void OnUpdate(float t)
            {
                Vector3 to = relative ? from + value : value;
                if (keepZ)
                    to.z = from.z;
                // Interpolates from the start value: t 0 gives from and t 1 gives to.
                target.transform.localPosition = from + (to - from) * t;
            }
            public override GAction Clone() { return CopyEase(new Move(duration, value, relative, keepZ)); }
        }

        class Scale : GActionInterval
        {
            Vector3 value, from;
            bool relative;
            public Scale(float d, Vector3 value, bool relative)
            {
                duration = d;
                this.value = value;
                this.relative = relative;
            }
            public override void StartWithTarget(GameObject go)
            {
                base.StartWithTarget(go);
                from = go.transform.localScale;
            }
            protected override void OnUpdate(float t)
            {
                // A relative scale multiplies component-wise instead of adding to the start.
                Vector3 to = relative ? new Vector3(from.x * value.x, from.y * value.y, from.z * value.z) : value;
                target.transform.localScale = from + (to - from) * t;
            }
            public override GAction Clone() { return CopyEase(new Scale(duration, value, relative)); }
        }

        class Rotate : GActionInterval
        {
            float angle;
            Vector3 from;
            public Rotate(float d, float angle)
            {
                duration = d;
                this.angle = angle;
            }
            public override void StartWithTarget(GameObject go)
            {
                base.StartWithTarget(go);
                from = go.transform.localEulerAngles;
            }
            protected override void OnUpdate(float t)
            {
                // Only z changes; x and y stay at their start angles. The final z is start z +
                // angle, with no wrapping done here.
                target.transform.localEulerAngles = new Vector3(from.x, from.y, from.z + angle * t);
            }
            public override GAction Clone() { return CopyEase(new Rotate(duration, angle)); }
        }

        // 透明度渐变（UI Graphic，含子节点）
        class Alpha : GActionInterval
        {
            float alpha;
            Graphic[] graphics;
            float[] from;
            public Alpha(float d, float alpha)
            {
                duration = d;
                this.alpha = alpha;
            }
            public override void StartWithTarget(GameObject go)
            {
                base.StartWithTarget(go);
                // Passing true includes inactive children, so hidden graphics are faded as well.
                // Graphics added after the start are not affected.
                graphics = go.GetComponentsInChildren<Graphic>(true);
                from = new float[graphics.Length];
                for (int i = 0; i < graphics.Length; i++)
                    from[i] = graphics[i].color.a;
            }
            protected override void OnUpdate(float t)
            {
                for (int i = 0; i < graphics.Length; i++)
                {
                    Color c = graphics[i].color;
                    c.a = from[i] + (alpha - from[i]) * t;
                    graphics[i].color = c;
                }
            }
            public override GAction Clone() { return CopyEase(new Alpha(duration, alpha)); }
        }

        // times < 0 为无限重复
        class RepeatAction : GActionInterval
        {
            GAction inner;
            long times;
            long count;
            public RepeatAction(GAction inner, long times)
            {
                this.inner = inner;
                this.times = times;
                // Fixes the total length up front so that parents summing or comparing durations
                // can use it.
                duration = times < 0 ? float.PositiveInfinity : inner.duration * times;
            }
            /// <summary>
            /// Setting Composite makes GActionInterval.Step send time to StepChildren instead of
            /// using the plain progress path.
            /// </summary>
            protected override bool Composite
            {
                get { return true; }
            }
            public override bool IsDone
            {
                // Finished inner runs are counted here, and a negative times keeps this false
                // forever.
                get { return times >= 0 && count >= times; }
            }
            public override void StartWithTarget(GameObject go)
            {
                base.StartWithTarget(go);
                count = 0;
                // When times is 0, the inner action stays unstarted because IsDone is already
                // true.
                if (times != 0)
                    inner.StartWithTarget(go);
            }
            protected override void StepChildren(float dt)
            {
                // 内部动作很短时一帧内可重复多次；零时长的每帧一次
                while (!IsDone)
                {
                    inner.Step(dt);
                    if (!inner.IsDone)
                        return;
                    inner.Stop();
                    // The time the inner run overshot is carried into the next run. For example,
                    // an inner duration of 0.3 s and a 0.5 s frame leave 0.2 s, so the restarted
                    // run begins 0.2 s in during the same frame.
                    dt = inner.elapsed - inner.duration;
                    count++;
                    if (IsDone)
                        return;
                    inner.StartWithTarget(target);
                    // With no leftover time, the restarted inner run gets nothing more this frame.
                    if (dt <= 0)
                        return;
                }
            }
            protected override void OnUpdate(float t)
            {
                // With a non-linear ease, Seek turns the eased progress back into time and
                // advances the inner action by the difference.
                Seek(t);
            }
            public override void Stop()
            {
                base.Stop();
                inner.Stop();
            }
            /// <summary>
            /// The inner action is cloned as well, so the copy and the original never step the same
            /// instance.
            /// </summary>
            public override GAction Clone() { return CopyEase(new RepeatAction(inner.Clone(), times)); }
        }
        #endregion
    }
}
