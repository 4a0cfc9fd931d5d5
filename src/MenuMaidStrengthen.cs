//*********************************************************************
/// <summary>
///  Menu class of strengthening a maid
/// </summary>
//*********************************************************************
public class MenuMaidStrengthen : MenuBase<MenuMaidStrengthen>
{
    public void Show()
    {
        base.Show(true);
    }
}
