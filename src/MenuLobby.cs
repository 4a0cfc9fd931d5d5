using System.Collections.Generic;

//*********************************************************************
/// <summary>
///  Menu class of the lobby, the hub of every other menu
/// </summary>
//*********************************************************************
public class MenuLobby : MenuBase<MenuLobby>
{
    public MenuRootController m_menuCtrl;                                   // controller of this menu (UIMenuLobby)
    public List<LoginMessage> m_loginMessage = new List<LoginMessage>();    // notices shown one by one after login

    public void Show()
    {
        base.Show(true);
        m_menuCtrl = Controller;
        (m_menuCtrl as UIMenuLobby).Initialize();
    }
}
