/// <summary>
/// 猫猫成长
/// </summary>
public enum E_MaidGrowth
{
    /// <summary>
    /// Values are 0 to 2 in declared order.
    /// </summary>
    Early = 0,      // 早成
    Average,        // 普通
    Late,           // 晚成
}
