/*
 * Gathers item id constants: the three currencies use fixed numbers, and the rest alias ItemId
 * values, so they always equal them.
 */
namespace Fish
{
    // 客户端道具 id（与 Config.GetItemId 的 user:chip=101 等一致）
    public class ItemDef
    {
        public const int Gold = 101;
        public const int Diamond = 102;
        public const int Medal = 103;
        public const int Lock = ItemId.LOCK;
        public const int Freezing = ItemId.FREEZE;
        public const int Summon = ItemId.SUMMON;
        public const int Fury = ItemId.FURY;
        public const int Laser1 = ItemId.LASER1;
        public const int Laser2 = ItemId.LASER2;
        public const int Laser3 = ItemId.LASER3;
        public const int Laser4 = ItemId.LASER4;
        public const int Bomb = ItemId.NBOMB;
        public const int superBomb = ItemId.SUPER_NBOMB;
        public const int Compass = ItemId.COMPASS;
        public const int monopolyDice = ItemId.MONOPOLY_DICE;
    }
}
