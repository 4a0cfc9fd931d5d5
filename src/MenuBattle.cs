//*********************************************************************
/// <summary>
///  Menu class of the battle
/// </summary>
//*********************************************************************
public class MenuBattle : MenuBase<MenuBattle>
{
    public UIMenuBattle m_menuCtrl;     // controller of this menu
    public bool m_speedUp = false;      // the battle plays twice as fast

    public void Show(BattleLog log)
    {
        base.Show(false);
        m_menuCtrl = Controller as UIMenuBattle;
        m_menuCtrl.Initialize(log);
    }

    public void SetSpeedUp(bool on)
    {
        m_speedUp = on;
    }
}
