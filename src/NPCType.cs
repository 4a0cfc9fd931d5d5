/// <summary>
/// NPC种类
/// </summary>
public enum NPCType
{
    /// <summary>
    /// -1 means none; Guide is 0.
    /// </summary>
    None = -1,
    Guide = 0,  // 辉子
}
