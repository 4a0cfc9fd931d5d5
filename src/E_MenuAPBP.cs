/// <summary>
/// 菜单AP/BP特殊类型
/// </summary>
public enum E_MenuAPBP
{
    /// <summary>
    /// Values differ from E_ItemType, where AP is 15, so convert between them explicitly.
    /// </summary>
    AP = 1,				//兼容ItemType.AP
    BP = 2,				//兼容ItemType.BP
    SweepPoint = 3,		//兼容ItemType.SweepPoint
}
