// Stand-in for DOTween's core (Tween, Tweener, Sequence, DOTween): tweens really interpolate on the engine's frame
// clock with their ease, loops and delay, driven by a hidden "[DOTween]" object's Update; callbacks fire at the end.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce
    }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum ScrambleMode { None, All, Uppercase, Lowercase, Numerals, Custom }

    public abstract class Tween
    {
        public TweenCallback onComplete, onUpdate, onStart, onKill;
        internal object target;
        internal float duration, delay, elapsed, delayLeft;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool active = true, playing = true, started, completed, isSequenced, unscaled;

        internal float Full => loops < 0 ? float.PositiveInfinity : duration * loops;

        // Puts the tween at time t (from its start, without delay) and fires onComplete when t reaches the end.
        internal void Goto(float t)
        {
            if (!started) { started = true; Startup(); onStart?.Invoke(); }
            int loop = 0;
            float p = 1f;
            if (duration > 0f)
            {
                loop = (int)(t / duration);
                p = (t - loop * duration) / duration;
                if (loops >= 0 && loop >= loops) { loop = loops - 1; p = 1f; }
            }
            else if (loops > 0) loop = loops - 1;
            bool back = loopType == LoopType.Yoyo && loop % 2 == 1;
            float e = Evaluate(ease, back ? 1f - p : p);
            Apply(loopType == LoopType.Incremental ? loop + e : e, t);
            onUpdate?.Invoke();
            if (!completed && t >= Full) { completed = true; onComplete?.Invoke(); }
        }

        internal virtual void Startup() { }
        internal abstract void Apply(float e, float t);

        // Advances a top-level tween; false once it is over.
        internal bool Step(float dt)
        {
            if (!active || isSequenced) return false;
            if (!playing) return true;
            if (target is UnityEngine.Object o && o == null) { Kill(false); return false; }
            if (delayLeft > 0f) { delayLeft -= dt; if (delayLeft > 0f) return true; dt = -delayLeft; delayLeft = 0f; }
            elapsed = Math.Min(elapsed + dt, Full);
            Goto(elapsed);
            if (completed) Kill(false);
            return active;
        }

        internal void Kill(bool complete)
        {
            if (!active) return;
            if (complete && !completed && !float.IsInfinity(Full)) Goto(Full);
            active = false;
            (this as Sequence)?.KillChildren();
            onKill?.Invoke();
        }

        internal static float Evaluate(Ease ease, float t)
        {
            if (ease <= Ease.Linear || t <= 0f || t >= 1f) return Mathf.Clamp01(t);
            int family = ((int)ease - 2) / 3, kind = ((int)ease - 2) % 3;
            if (kind == 0) return In(family, t);
            if (kind == 1) return 1f - In(family, 1f - t);
            return t < 0.5f ? In(family, 2f * t) / 2f : 1f - In(family, 2f - 2f * t) / 2f;
        }

        static float In(int family, float t)
        {
            switch (family)
            {
                case 0: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case 1: case 2: case 3: case 4: return (float)Math.Pow(t, family + 1);
                case 5: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * t - 10);
                case 6: return 1f - (float)Math.Sqrt(1 - t * t);
                case 7: return t <= 0f || t >= 1f ? t : -(float)(Math.Pow(2, 10 * t - 10) * Math.Sin((10 * t - 10.75) * 2 * Math.PI / 3));
                case 8: return 2.70158f * t * t * t - 1.70158f * t * t;
                default: return 1f - OutBounce(1f - t);
            }
        }

        static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) return n * (t -= 1.5f / d) * t + 0.75f;
            if (t < 2.5 / d) return n * (t -= 2.25f / d) * t + 0.9375f;
            return n * (t -= 2.625f / d) * t + 0.984375f;
        }
    }

    public class Tweener : Tween
    {
        internal Tweener() { }
        internal override void Apply(float e, float t) { }
    }

    // A tween of a value through a getter and setter; the start value is read when the tween starts.
    internal class Tweener<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T> endFromStart;
        T from, to;

        internal Tweener(DOGetter<T> getter, DOSetter<T> setter, T to, float duration, Func<T, T, float, T> lerp, Func<T, T> endFromStart = null)
        {
            this.getter = getter; this.setter = setter; this.to = to; this.duration = duration; this.lerp = lerp; this.endFromStart = endFromStart;
        }

        internal override void Startup()
        {
            from = getter();
            if (endFromStart != null) to = endFromStart(from);
        }

        internal override void Apply(float e, float t) => setter(lerp(from, to, e));
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        float lastAt, lastTime = -1f;

        internal Sequence() { ease = Ease.Linear; }

        internal Sequence Add(float at, Tween t, TweenCallback cb)
        {
            if (t != null)
            {
                t.isSequenced = true;
                duration = Math.Max(duration, at + t.delay + t.Full);
            }
            items.Add((at, t, cb));
            return this;
        }

        internal Sequence Append(Tween t) { lastAt = duration; return Add(duration, t, null); }
        internal Sequence Join(Tween t) => Add(lastAt, t, null);
        internal Sequence Insert(float at, Tween t) { lastAt = at; return Add(at, t, null); }
        internal Sequence AppendInterval(float interval) { duration += interval; return this; }
        internal Sequence PrependInterval(float interval)
        {
            for (int i = 0; i < items.Count; i++) items[i] = (items[i].at + interval, items[i].tween, items[i].callback);
            duration += interval;
            return this;
        }

        internal override void Startup()
        {
            var sorted = items.OrderBy(i => i.at).ToList();
            items.Clear();
            items.AddRange(sorted);
        }

        internal override void Apply(float e, float t)
        {
            float now = e * duration;
            if (now < lastTime)
            {
                lastTime = -1f;
                for (int i = items.Count - 1; i >= 0; i--)
                    if (items[i].tween is Tween c && c.started) { c.completed = false; c.Apply(0f, 0f); }
            }
            foreach (var (at, tween, cb) in items)
            {
                if (tween != null && tween.active && now >= at + tween.delay)
                {
                    tween.Goto(Math.Min(now - at - tween.delay, tween.Full));
                    if (now >= duration && !tween.completed) tween.Goto(tween.Full);
                }
                else if (cb != null && at > lastTime && at <= now) cb();
            }
            lastTime = now;
        }

        internal void KillChildren() { foreach (var i in items) i.tween?.Kill(false); }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent driver;

        internal static T Add<T>(T t) where T : Tween
        {
            if (driver == null)
            {
                var go = new GameObject("[DOTween]");
                driver = go.AddComponent<DOTweenComponent>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            tweens.Add(t);
            return t;
        }

        public static Sequence Sequence() => Add(new Sequence());

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Add(new Tweener<float>(getter, setter, endValue, duration, (a, b, e) => a + (b - a) * e));

        internal static int Kill(object target, bool complete)
        {
            int n = 0;
            foreach (var t in tweens.ToList())
                if (t.active && !t.isSequenced && ReferenceEquals(t.target, target)) { t.Kill(complete); n++; }
            return n;
        }

        internal static void Step(float dt, float unscaledDt)
        {
            for (int i = 0, n = tweens.Count; i < n; i++)
            {
                var t = tweens[i];
                try { t.Step(t.unscaled ? unscaledDt : dt); }
                catch (Exception e) { Debug.LogWarning("DOTween: tween killed by an error in its target: " + e.Message); t.active = false; }
            }
            tweens.RemoveAll(t => !t.active || t.isSequenced);
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        /// <summary>
        /// Both arguments are Time.deltaTime, so tweens marked to ignore time scale advance exactly
        /// as the others, unlike DOTween, which steps such tweens by Time.unscaledDeltaTime.
        /// </summary>
        void Update() => DOTween.Step(Time.deltaTime, Time.deltaTime);
    }
}
