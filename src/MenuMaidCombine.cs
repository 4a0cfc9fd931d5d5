//*********************************************************************
/// <summary>
///  Menu class of combining maids
/// </summary>
//*********************************************************************
public class MenuMaidCombine : MenuBase<MenuMaidCombine>
{
    public void Show()
    {
        base.Show(true);
    }
}
