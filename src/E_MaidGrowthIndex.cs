/// <summary>
/// 猫猫成长索引
/// </summary>
public enum E_MaidGrowthIndex
{
    /// <summary>
    /// Used as an index, so the values must stay 0, 1 and 2.
    /// </summary>
    HP = 0,
    ATK = 1,
    DEF = 2,
}
