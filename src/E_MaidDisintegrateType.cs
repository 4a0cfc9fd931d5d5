/// <summary>
/// 猫猫分解类型
/// </summary>
public enum E_MaidDisintegrateType
{
    /// <summary>
    /// Sell is 0 and Dedication is 1.
    /// </summary>
    Sell = 0,           // 贩卖
    Dedication = 1,		// 献上
}
