public enum E_PVEBattleType
{
    /// <summary>
    /// Explore is 0 and Mission is 1.
    /// </summary>
    Explore = 0, // 探索
    Mission = 1, // 任务
}
