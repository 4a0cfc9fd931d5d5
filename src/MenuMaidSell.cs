//*********************************************************************
/// <summary>
///  Menu class of selling maids
/// </summary>
//*********************************************************************
public class MenuMaidSell : MenuBase<MenuMaidSell>
{
    public void Show()
    {
        base.Show(true);
    }
}
