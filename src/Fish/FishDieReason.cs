/*
 * Values come from DieReason constants, so an int from either converts directly; Lottery takes
 * HitKill.
 */
namespace Fish
{
    // 鱼死亡原因（与 DieReason 的数值一致：EXIT=游出屏幕，CATCH=被击中）
    public enum FishDieReason
    {
        ReachPathEnd = DieReason.EXIT,
        BulletHit = DieReason.CATCH,
        Lottery = DieReason.HitKill,
    }
}
