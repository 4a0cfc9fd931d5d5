//*********************************************************************
/// <summary>
/// Menu class of the new maids screen after a gacha draw
/// </summary>
//*********************************************************************
public class MenuGetMaid : MenuBase<MenuGetMaid>
{
    public UIMenuGetMaid m_menuCtrl;    // controller of this menu

    public void Show(int[] maidConfigIds)
    {
        base.Show(true);
        m_menuCtrl = Controller as UIMenuGetMaid;
        m_menuCtrl.Initialize(maidConfigIds);
    }
}
