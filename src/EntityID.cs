/// <summary>
/// 行为ID
/// </summary>
public enum EntityID
{
    /// <summary>
    /// GuideNPC is 0.
    /// </summary>
    GuideNPC = 0,   // 扔钱的NPC
}
