/*
 * Lists the easing curves; Easing.Apply has no case for Linear or Custom and returns t unchanged
 * for them. Members use default numbering, so inserting one shifts every later value.
 */
namespace Fish
{
    // 缓动曲线（顺序与 EaseTypeWrap 一致）
    public enum EaseType
    {
        Linear,
        SineIn, SineOut, SineInOut,
        QuadIn, QuadOut, QuadInOut,
        CubicIn, CubicOut, CubicInOut,
        QuartIn, QuartOut, QuartInOut,
        QuintIn, QuintOut, QuintInOut,
        ExpoIn, ExpoOut, ExpoInOut,
        CircIn, CircOut, CircInOut,
        ElasticIn, ElasticOut, ElasticInOut,
        BackIn, BackOut, BackInOut,
        BounceIn, BounceOut, BounceInOut,
        Custom,
    }
}
