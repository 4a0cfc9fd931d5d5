//*********************************************************************
/// <summary>
///  Menu class of the download of every resource bundle at once
/// </summary>
//*********************************************************************
public class MenuBatchDownload : MenuBase<MenuBatchDownload>
{
    public void Show()
    {
        base.Show(true);
    }
}
