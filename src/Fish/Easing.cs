/*
 * Maps a progress value t to an eased value by curve type. Apply dispatches to closed formulas.
 * The power curves share In, Out and InOut with the exponent as a parameter. The In, Out and InOut
 * forms of elastic, back and bounce are built from one base curve by mirroring and halving.
 */
using UnityEngine;

namespace Fish
{
    // 缓动曲线公式（Robert Penner），t 为 0~1
    public static class Easing
    {
        public static float Apply(EaseType type, float t)
        {
            switch (type)
            {
                case EaseType.SineIn: return 1 - Mathf.Cos(t * Mathf.PI / 2);
                case EaseType.SineOut: return Mathf.Sin(t * Mathf.PI / 2);
                case EaseType.SineInOut: return -(Mathf.Cos(Mathf.PI * t) - 1) / 2;
                case EaseType.QuadIn: return In(t, 2);
                case EaseType.QuadOut: return Out(t, 2);
                case EaseType.QuadInOut: return InOut(t, 2);
                case EaseType.CubicIn: return In(t, 3);
                case EaseType.CubicOut: return Out(t, 3);
                case EaseType.CubicInOut: return InOut(t, 3);
                case EaseType.QuartIn: return In(t, 4);
                case EaseType.QuartOut: return Out(t, 4);
                case EaseType.QuartInOut: return InOut(t, 4);
                case EaseType.QuintIn: return In(t, 5);
                case EaseType.QuintOut: return Out(t, 5);
                case EaseType.QuintInOut: return InOut(t, 5);
                // Clamped at the ends because 2^(10t-10) gives about 0.001 at t = 0, not 0.
                case EaseType.ExpoIn: return t <= 0 ? 0 : Mathf.Pow(2, 10 * t - 10);
                case EaseType.ExpoOut: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
                case EaseType.ExpoInOut:
                    // The ends are forced to exactly 0 and 1, so the exponential halves start and
                    // finish cleanly.
                    if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                    return t < 0.5f ? Mathf.Pow(2, 20 * t - 10) / 2 : (2 - Mathf.Pow(2, -20 * t + 10)) / 2;
                // Circ curves take the square root of 1 - t*t, so a t outside 0..1 gives NaN.
                case EaseType.CircIn: return 1 - Mathf.Sqrt(1 - t * t);
                case EaseType.CircOut: return Mathf.Sqrt(1 - (t - 1) * (t - 1));
                case EaseType.CircInOut:
                    return t < 0.5f ? (1 - Mathf.Sqrt(1 - 4 * t * t)) / 2 : (Mathf.Sqrt(1 - (-2 * t + 2) * (-2 * t + 2)) + 1) / 2;
                // The In form is the Out curve mirrored on both axes: In(t) = 1 - Out(1 - t).
                case EaseType.ElasticIn: return 1 - ElasticOut(1 - t);
                case EaseType.ElasticOut: return ElasticOut(t);
                case EaseType.ElasticInOut: return t < 0.5f ? (1 - ElasticOut(1 - 2 * t)) / 2 : (1 + ElasticOut(2 * t - 1)) / 2;
                case EaseType.BackIn: return BackIn(t);
                case EaseType.BackOut: return 1 - BackIn(1 - t);
                // BackIn overshoots below 0, so the InOut form dips under 0 near the start and
                // rises above 1 near the end.
                case EaseType.BackInOut: return t < 0.5f ? BackIn(2 * t) / 2 : (2 - BackIn(2 - 2 * t)) / 2;
                case EaseType.BounceIn: return 1 - BounceOut(1 - t);
                case EaseType.BounceOut: return BounceOut(t);
                case EaseType.BounceInOut: return t < 0.5f ? (1 - BounceOut(1 - 2 * t)) / 2 : (1 + BounceOut(2 * t - 1)) / 2;
                // Linear, Custom and any unknown value pass t through unchanged.
                default: return t;
            }
        }

        static float In(float t, int p) { return Mathf.Pow(t, p); }
        static float Out(float t, int p) { return 1 - Mathf.Pow(1 - t, p); }
        /// <summary>
        /// Each half is the power curve compressed into half the range: QuadInOut at t = 0.25 gives
        /// (0.5)^2 / 2 = 0.125.
        /// </summary>
        static float InOut(float t, int p) { return t < 0.5f ? Mathf.Pow(2 * t, p) / 2 : 1 - Mathf.Pow(2 - 2 * t, p) / 2; }

        static float BackIn(float t)
        {
            const float s = 1.70158f;
            // With s = 1.70158 the curve dips below zero before rising, and BackIn(1) = 1 exactly.
            return t * t * ((s + 1) * t - s);
        }

        static float ElasticOut(float t)
        {
            if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
            // The amplitude halves every 0.1 of t through 2^(-10t), so the overshoot fades out
            // before t reaches 1.
            return Mathf.Pow(2, -10 * t) * Mathf.Sin((t * 10 - 0.75f) * (2 * Mathf.PI / 3)) + 1;
        }

        static float BounceOut(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            // Four parabolic arcs: the first rises from 0 to 1 at t = 1/2.75, and the later
            // bounces dip to 0.75, 0.9375 and then 0.984375. At t = 1 the last arc gives exactly
            // 1.
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
