//*********************************************************************
/// <summary>
///  Menu class of the player's details
/// </summary>
//*********************************************************************
public class MenuPlayerInfo : MenuBase<MenuPlayerInfo>
{
    public void Show()
    {
        base.Show(true);
    }
}
