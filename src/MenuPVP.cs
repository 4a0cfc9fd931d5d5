//*********************************************************************
/// <summary>
///  Menu class of the player battles (PVP)
/// </summary>
//*********************************************************************
public class MenuPVP : MenuBase<MenuPVP>
{
    public MenuRootController m_menuCtrl;     // controller of this menu

    public void Show()
    {
        base.Show(true);
        m_menuCtrl = Controller;
    }
}
