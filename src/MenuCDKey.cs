using System;

//*********************************************************************
/// <summary>
///  Menu class of the gift code entry
/// </summary>
//*********************************************************************
public class MenuCDKey : MenuBase<MenuCDKey>
{
    private Action m_onClose;

    public void Show(Action onClose)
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
