//*********************************************************************
/// <summary>
///  Menu class of the maid training
/// </summary>
//*********************************************************************
public class MenuMaidEnhance : MenuBase<MenuMaidEnhance>
{
    public void Show()
    {
        base.Show(true);
    }
}
