//*********************************************************************
/// <summary>
///  Menu class of giving a maid's soul to another
/// </summary>
//*********************************************************************
public class MenuMaidGive : MenuBase<MenuMaidGive>
{
    public void Show()
    {
        base.Show(true);
    }
}
