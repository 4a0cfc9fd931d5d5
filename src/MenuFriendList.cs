//*********************************************************************
/// <summary>
///  Menu class of the friend list
/// </summary>
//*********************************************************************
public class MenuFriendList : MenuBase<MenuFriendList>
{
    public void Show()
    {
        base.Show(true);
    }
}
