//*********************************************************************
/// <summary>
///  Menu class of the maid collection (every maid met so far)
/// </summary>
//*********************************************************************
public class MenuMaidCollection : MenuBase<MenuMaidCollection>
{
    public void Show()
    {
        base.Show(true);
    }
}
