public enum FORMULA_TYPE
{
    /// <summary>
    /// NONE is 0; the formula categories are 1 to 6.
    /// </summary>
    NONE = 0,           // 无
    BATTLE = 1,         // 战斗
    MAID = 2,           // 猫耳
    SPECIAL = 3,        // 特例
    MAID_CARD = 4,      // 图鉴
    TASK = 5,           // 任务
    ALCHEMYABLE = 6,	// Alchemyable公式补正
}
