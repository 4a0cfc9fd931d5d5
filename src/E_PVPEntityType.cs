public enum E_PVPEntityType
{
    /// <summary>
    /// OldPVP is 99, outside the ladder range of 0 and 1.
    /// </summary>
    LadderNormal = 0,    // 天梯——普通模式(匹配优先)
    LadderElite = 1,     // 天梯——精英模式(挑战优先)
    OldPVP = 99,		 // 旧的Pvp
}
