/*
 * Names two sets of integer effect codes as constants with no logic: GoldEffect, numbered 0 to 7
 * without gaps, and DieEffect.
 */
namespace Fish
{
    public class GoldEffect
    {
        public const int NUMBER = 0;
        public const int GOLD_FLY = 1;
        public const int GOLD_FLY_BIG = 2;
        public const int GOLD_SCROLL = 3;
        public const int GOLD_TURNTABLE = 4;
        public const int FLOAT_SCROLL = 5;
        public const int FLOAT_TURNTABLE = 6;
        public const int BIGWIN = 7;
    }

    /// <summary>
    /// Codes are grouped by tens: 0 to 8 for animation and scaling, 11 to 17 for fades, rotations
    /// and hiding, 21 to 23 for scene shakes, 31 to 34 for the P_ entries and 41 to 46 for
    /// explosions; the gaps mean the values cannot index a dense array.
    /// </summary>
    public class DieEffect
    {
        public const int DEFULT = 0;
        public const int FAST_ANIM = 1;
        public const int CATCH_ANIM = 2;
        public const int ZOOM_FADE = 3;
        public const int RANDOM_ROTATE = 4;
        public const int ZOOM_IN_15 = 5;
        public const int ZOOM_IN_18 = 6;
        public const int BOSS_SHAKE = 8;
        public const int FADEOUT_1 = 11;
        public const int FADEOUT_2 = 12;
        public const int ROTATE_FADE = 13;
        public const int ROTATE_SINK1 = 14;
        public const int ROTATE_SINK2 = 15;
        public const int ROTATE_FADE2 = 16;
        public const int HIDE = 17;
        public const int SHAKE_SCENE_1 = 21;
        public const int SHAKE_SCENE_2 = 22;
        public const int SHAKE_SCENE_3 = 23;
        public const int P_STAR_SMALL = 31;
        public const int P_STAR_BIG = 32;
        public const int P_SMOKE = 33;
        public const int P_FIREWORK = 34;
        public const int SHARP_EXPLODE = 41;
        public const int GOLD_EXPLODE = 42;
        public const int EXPLODE_EFF_1 = 43;
        public const int EXPLODE_EFF_2 = 44;
        public const int EXPLODE_EFF_3 = 45;
        public const int COIN_EXPLODE_BIG = 46;

    }

}
