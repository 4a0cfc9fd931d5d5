/// <summary>
/// Tutorial类型
/// </summary>
public enum E_TutorialType
{
    /// <summary>
    /// ClickScreen is 0; the others follow in declared order.
    /// </summary>
    ClickScreen = 0,      // 点击任意位置
    ClickArea,            // 点击指定区域
    DragAndDrop,          // 拖动(treasureBoxOpen暂时停用)
    Highlight,            // Main Panel界面TouchTop用
}
