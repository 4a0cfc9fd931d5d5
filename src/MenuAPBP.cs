using System;

//*********************************************************************
/// <summary>
///  Menu class of the AP/BP recovery (items or gold for action and battle points)
/// </summary>
//*********************************************************************
public class MenuAPBP : MenuBase<MenuAPBP>
{
    private Action m_onClose;

    public void Show(E_MenuAPBP type, Action onClose)
    {
        base.Show(true);
        m_onClose = onClose;
    }

    /// <summary>
    /// Runs the close callback once.
    /// </summary>
    public override void Unload()
    {
        base.Unload();
        if (m_onClose != null)
        {
            Action action = m_onClose;
            m_onClose = null;
            action();
        }
    }
}
