//*********************************************************************
/// <summary>
///  Menu class of the carriages (collecting)
/// </summary>
//*********************************************************************
public class MenuCarriage : MenuBase<MenuCarriage>
{
    public void Show()
    {
        base.Show(true);
    }
}
