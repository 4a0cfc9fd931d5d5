//*********************************************************************
/// <summary>
///  Menu class of the battle preparation
/// </summary>
//*********************************************************************
public class MenuBattlePrepare : MenuBase<MenuBattlePrepare>
{
    public UIMenuBattlePrepare m_menuCtrl;     // controller of this menu

    public void Show(BattleLog log)
    {
        base.Show(true);
        m_menuCtrl = Controller as UIMenuBattlePrepare;
        m_menuCtrl.Initialize(log);
    }
}
