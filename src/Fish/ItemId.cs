/*
 * Declares integer id tables for items, weapons, skills and die reasons as compile-time constants
 * with no logic.
 */
namespace Fish
{
    /// <summary>
    /// Ids are neither in numeric order nor one block: 0 to 7 at the low end, 31xx and 35xx for
    /// most items, and 6001 and 65535 outside both, with LASER5 at 3553 far from LASER1 to LASER4
    /// at 3106 to 3109.
    /// </summary>
    public class ItemId
    {
        public const int NUMBER = 0;
        public const int COIN = 1;
        public const int DIAMOND = 2;
        public const int CARD = 3;
        public const int MINI_GAME_CARD = 4;
        public const int ARENA_SCORE = 5;
        public const int ARENA_BULLET = 7;
        public const int LOCK = 3101;
        public const int FREEZE = 3102;
        public const int SUMMON = 3103;
        public const int FURY = 3104;
        public const int LASER1 = 3106;
        public const int LASER2 = 3107;
        public const int LASER3 = 3108;
        public const int LASER4 = 3109;
        public const int LASER5 = 3553;
        public const int NBOMB = 3110;
        public const int CRYSTAL_PURPLE = 3111;
        public const int CRYSTAL_BLUE = 3112;
        public const int CRYSTAL_YELLOW = 3113;
        public const int CRYSTAL_RED = 3114;
        public const int CRYSTAL_RAW = 3115;
        public const int TORPEDO_SHARK = 3122;
        public const int DRAGON_BATTERY = 3123;
        public const int NORMAL_RICEDUMPLING = 3124;
        public const int SUPER_RICEDUMPLING = 3125;
        public const int SUPER_NBOMB = 3126;
        public const int NORMAL_BOX = 3127;
        public const int SUPER_BOX = 3128;
        public const int LASER_BATTERY = 3129;
        public const int VALENTINE = 3134;
        public const int SHOP_RESET_CARD = 3133;
        public const int UNION_HORN = 3135;
        public const int ANNIVERSARY_YUQUAN = 3144;
        public const int CHRISTMAS_YUBI = 3146;
        public const int ARTIFACT_1 = 3179;
        public const int ARTIFACT_2 = 3180;
        public const int ARTIFACT_3 = 3181;
        public const int ARTIFACT_4 = 3182;
        public const int ARTIFACT_5 = 3183;
        public const int LASERBOX1 = 3516;
        public const int LASERBOX2 = 3517;
        public const int LASERBOX3 = 3518;
        public const int LASERBOX4 = 3519;
        public const int WISHCONCH = 3532;
        public const int DRILL = 6001;
        public const int COMPASS = 3559;
        public const int CAISHENPAO = 3550;
        public const int MONOPOLY_DICE = 3564;
        public const int GANGZHU = 3588;
        public const int FRAGMENT_ALI = 3578;
        public const int FRAGMENT_ZHUBAJIE = 3580;
        public const int FRAGMENT_NEZHA = 3579;
        public const int FRAGMENT_SUNWUKONG = 3581;
        public const int SETTLE_BOX = 65535;
    }

    /// <summary>
    /// Weapon ids occupy the block 2201 to 2206, separate from the ItemId and SkillId numbers that
    /// share the same names.
    /// </summary>
    public class WeaponId
    {
        public const int LASER1 = 2201;
        public const int LASER2 = 2202;
        public const int LASER3 = 2203;
        public const int LASER4 = 2204;
        public const int NBOMB = 2205;
        public const int SUPPERNBOMB = 2206;
    }

    /// <summary>
    /// For LOCK through NBOMB the skill id is the item id plus 2000 (ItemId.LOCK 3101 gives 5101),
    /// but SUPER_NBOMB (3126 and 5111) and UNION_HORN (3135 and 5112) do not follow that rule, so
    /// items and skills have to be matched by name, not by arithmetic.
    /// </summary>
    public class SkillId
    {
        public const int LOCK = 5101;
        public const int FREEZE = 5102;
        public const int SUMMON = 5103;
        public const int FURY = 5104;
        public const int LASER1 = 5106;
        public const int LASER2 = 5107;
        public const int LASER3 = 5108;
        public const int LASER4 = 5109;
        public const int NBOMB = 5110;
        public const int SUPER_NBOMB = 5111;
        public const int UNION_HORN = 5112;
    }

    public class DieReason
    {
        public const int NONE = 0;
        public const int Run = 1;
        public const int EXIT = 2;
        public const int CATCH = 3;
        public const int LASER = 4;
        public const int NBOMB = 5;
        public const int ELECTRIC = 6;
        public const int BOMB = 7;
        public const int EAT = 8;
        public const int ESCAPE = 9;
        public const int HitKill = 10;
        /// <summary>
        /// HitCrit and Escaped reuse the values of CATCH and EXIT, so a switch cannot list both
        /// names of a pair as separate cases, since C# rejects the duplicate label.
        /// </summary>
        public const int HitCrit = CATCH;
        public const int Escaped = EXIT;
    }
}
