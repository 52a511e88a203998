namespace Fish
{
    // 非玩家武器的击杀来源
    public enum WEAPON
    {
        // Boss 技能击杀，按被击中处理
        BOSSDEFAULT = DieReason.CATCH,
    }
}
