/*
 * Kinds of guide hint finger; FreeGuideHintMgr keeps at most one hint per kind, keyed on these
 * values.
 */
namespace Fish
{
    // 免费引导的提示(手指)类型, 同一类型同时只显示一个
    public enum EFreeGuideHintType
    {
        ClickTask,
        ClickLockSkill,
        ClickFrozenSkill,
        ClickMoneyGift,
        ClickUpgradeFireGun
    }
}
