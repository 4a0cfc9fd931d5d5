using System;

//*********************************************************************
/// <summary>
///  Menu class of the AP/BP recovery (items or gold for action and battle points)
/// </summary>
//*********************************************************************
public class MenuAPBP : MenuBase<MenuAPBP>
{
    public void Show(E_MenuAPBP type, Action onClose)
    {
        base.Show(true);
        m_onUnload = onClose;
    }
}
