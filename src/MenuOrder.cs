using System;

//*********************************************************************
/// <summary>
///  Menu class of an order event
/// </summary>
//*********************************************************************
public class MenuOrder : MenuBase<MenuOrder>
{
    private Action m_onClose;

    public void Show(Action onClose, int orderActivityId)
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
