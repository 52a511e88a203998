namespace Fish
{
    // 弹珠台上固定球的类型(回放数据里按 int 保存): 白球是障碍球, A/B/C 是奖励球
    public enum EFixedBallType
    {
        White,
        RewardA,
        RewardB,
        RewardC,
        /// <summary>
        /// An alias of White, so both are 0. Reordering members changes stored values.
        /// </summary>
        ObstacleBall = White
    }
}
