/// <summary>
/// 猫猫种类
/// </summary>
public enum E_MaidType
{
    /// <summary>
    /// Numbering starts at 1.
    /// </summary>
    Normal = 1,     // 标准
    Exp = 2,        // 经验
    SoulGive = 3,   // 猫魂
    Money = 4,      // 金钱
}
