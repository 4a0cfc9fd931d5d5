public enum E_MaidStrengthenType        // 猫猫强化类型
{
    /// <summary>
    /// GENERAL is 0 and ADVANCED is 1.
    /// </summary>
    GENERAL = 0,    // 普通强化
    ADVANCED,       // 上级强化
}
