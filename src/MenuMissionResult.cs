using System;

//*********************************************************************
/// <summary>
///  Menu class of a mission's result
/// </summary>
//*********************************************************************
public class MenuMissionResult : MenuBase<MenuMissionResult>
{
    public UIMenuMissionResult m_menuCtrl;     // controller of this menu

    public void Show(CKReward[] rewards, Action onClose)
    {
        base.Show(true);
        m_menuCtrl = Controller as UIMenuMissionResult;
        m_menuCtrl.Initialize(rewards, onClose);
    }
}
