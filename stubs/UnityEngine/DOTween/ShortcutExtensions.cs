// Stand-in for DOTween's settings, control and shortcut extension methods (TweenSettingsExtensions, TweenExtensions,
// ShortcutExtensions, DOTweenModuleUI): each shortcut tweens the real property of its target.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = t.delayLeft = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
        public static Sequence Append(this Sequence s, Tween t) => s.Append(t);
        public static Sequence Join(this Sequence s, Tween t) => s.Join(t);
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s.Insert(atPosition, t);
        public static Sequence AppendInterval(this Sequence s, float interval) => s.AppendInterval(interval);
        public static Sequence PrependInterval(this Sequence s, float interval) => s.PrependInterval(interval);
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s.Add(s.duration, null, callback);
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) => s.Add(atPosition, null, callback);
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) => t.Kill(complete);
        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
        public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
        public static bool IsActive(this Tween t) => t.active;
        public static bool IsPlaying(this Tween t) => t.active && t.playing && !t.completed;
    }

    public static class ShortcutExtensions
    {
        internal static float F(float a, float b, float e) => a + (b - a) * e;
        internal static Vector2 V2(Vector2 a, Vector2 b, float e) => new Vector2(F(a.x, b.x, e), F(a.y, b.y, e));
        internal static Vector3 V3(Vector3 a, Vector3 b, float e) => new Vector3(F(a.x, b.x, e), F(a.y, b.y, e), F(a.z, b.z, e));
        internal static Color C(Color a, Color b, float e) => new Color(F(a.r, b.r, e), F(a.g, b.g, e), F(a.b, b.b, e), F(a.a, b.a, e));
        static readonly Dictionary<(Material, string), Vector2> offsets = new Dictionary<(Material, string), Vector2>();
        static readonly System.Random rnd = new System.Random();

        internal static Tweener To<T>(object target, DOGetter<T> get, DOSetter<T> set, T end, float duration, Func<T, T, float, T> lerp, Func<T, T> endFromStart = null)
        {
            var t = new Tweener<T>(get, set, end, duration, lerp, endFromStart) { target = target };
            return DOTween.Add(t);
        }

        /// <summary>
        /// The snapping argument is ignored here and in the other shortcuts of this stub, unlike
        /// DOTween, which rounds the tweened values to whole numbers when snapping is true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            To(t, () => t.localPosition, v => t.localPosition = v, endValue, duration, V3);
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            To(t, () => t.localPosition.x, v => t.localPosition = new Vector3(v, t.localPosition.y, t.localPosition.z), endValue, duration, F);
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            To(t, () => t.localPosition.y, v => t.localPosition = new Vector3(t.localPosition.x, v, t.localPosition.z), endValue, duration, F);
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            To(t, () => t.localScale, v => t.localScale = v, endValue, duration, V3);
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            To(t, () => t.eulerAngles, v => t.rotation = Quaternion.Euler(v), endValue, duration, V3, Rotation(endValue, mode));
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            To(t, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration, V3, Rotation(endValue, mode));

        // Euler angles: the Add modes add to the start, Fast takes the short way round.
        static Func<Vector3, Vector3> Rotation(Vector3 v, RotateMode mode)
        {
            if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd) return s => new Vector3(s.x + v.x, s.y + v.y, s.z + v.z);
            if (mode == RotateMode.FastBeyond360) return null;
            return s => new Vector3(s.x + Delta(s.x, v.x), s.y + Delta(s.y, v.y), s.z + Delta(s.z, v.z));
        }

        static float Delta(float a, float b)
        {
            float d = (b - a) % 360f;
            return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
        }

        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            Vector3 origin = default(Vector3);
            // In this stub vibrato and randomness are ignored: each update jumps to a fresh random
            // offset scaled by strength, while DOTween uses vibrato and randomness to shape the
            // shake.
            return To(t, () => { origin = t.localPosition; return 0f; }, e => t.localPosition = Shake(origin, new Vector3(strength, strength, 0f), e, fadeOut), 1f, duration, F).SetEase(Ease.Linear);
        }

        public static Tweener DOShakeRotation(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            Vector3 origin = default(Vector3);
            return To(t, () => { origin = t.localEulerAngles; return 0f; }, e => t.localEulerAngles = Shake(origin, strength, e, fadeOut), 1f, duration, F).SetEase(Ease.Linear);
        }

        // A random offset within strength (shrinking when fadeOut), back to the origin at the end.
        static Vector3 Shake(Vector3 o, Vector3 s, float e, bool fadeOut)
        {
            if (e >= 1f) return o;
            float k = fadeOut ? 1f - e : 1f;
            Func<float> r = () => (float)(rnd.NextDouble() * 2 - 1) * k;
            return new Vector3(o.x + s.x * r(), o.y + s.y * r(), o.z + s.z * r());
        }

        public static Tweener DOFloat(this Material m, float endValue, string property, float duration) =>
            To(m, () => m.GetFloat(property), v => m.SetFloat(property, v), endValue, duration, F);

        // The texture offset is not kept by the Material stand-in; it is kept here.
        public static Tweener DOOffset(this Material m, Vector2 endValue, string property, float duration) =>
            To(m, () => offsets.TryGetValue((m, property), out var v) ? v : default(Vector2), v => offsets[(m, property)] = v, endValue, duration, V2);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Graphic g, float endValue, float duration) =>
            ShortcutExtensions.To(g, () => g.color, v => g.color = v, new Color(0f, 0f, 0f, endValue), duration, ShortcutExtensions.C,
                s => new Color(s.r, s.g, s.b, endValue));
        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false) =>
            ShortcutExtensions.To(t, () => t.anchoredPosition, v => t.anchoredPosition = v, endValue, duration, ShortcutExtensions.V2);
        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration, bool snapping = false) =>
            ShortcutExtensions.To(t, () => t.anchoredPosition.x, v => t.anchoredPosition = new Vector2(v, t.anchoredPosition.y), endValue, duration, ShortcutExtensions.F);
        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration, bool snapping = false) =>
            ShortcutExtensions.To(t, () => t.anchoredPosition.y, v => t.anchoredPosition = new Vector2(t.anchoredPosition.x, v), endValue, duration, ShortcutExtensions.F);
        public static Tweener DOHorizontalNormalizedPos(this ScrollRect s, float endValue, float duration, bool snapping = false) =>
            ShortcutExtensions.To(s, () => s.horizontalNormalizedPosition, v => s.horizontalNormalizedPosition = v, endValue, duration, ShortcutExtensions.F);
        public static Tweener DOVerticalNormalizedPos(this ScrollRect s, float endValue, float duration, bool snapping = false) =>
            ShortcutExtensions.To(s, () => s.verticalNormalizedPosition, v => s.verticalNormalizedPosition = v, endValue, duration, ShortcutExtensions.F);

        // Writes the new text over the old one, character by character.
        public static Tweener DOText(this Text t, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            string start = "";
            return ShortcutExtensions.To(t, () => { start = t.text ?? ""; return 0f; }, e =>
            {
                // richTextEnabled, scrambleMode and scrambleChars are ignored in this stub, so no
                // scrambled characters ever appear, unlike DOTween's scramble modes.
                int n = Math.Min(endValue.Length, (int)Math.Round(endValue.Length * e));
                t.text = e >= 1f ? endValue : endValue.Substring(0, n) + (start.Length > n ? start.Substring(n) : "");
            }, 1f, duration, ShortcutExtensions.F);
        }
    }
}
