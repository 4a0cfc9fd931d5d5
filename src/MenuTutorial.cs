//*********************************************************************
/// <summary>
///  Menu class of the mission list that the tutorials lead to
/// </summary>
//*********************************************************************
public class MenuTutorial : MenuBase<MenuTutorial>
{
    public MenuRootController m_menuCtrl;     // controller of this menu

    public void Show()
    {
        base.Show(true);
        m_menuCtrl = Controller;
    }
}
