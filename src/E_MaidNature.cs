/// <summary>
/// 猫猫性格
/// </summary>
public enum E_MaidNature
{
    /// <summary>
    /// All is 3 and follows the three natures.
    /// </summary>
    Liquid = 0,
    Solid,
    Gas,
    All,
}
