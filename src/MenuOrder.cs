using System;

//*********************************************************************
/// <summary>
///  Menu class of an order event
/// </summary>
//*********************************************************************
public class MenuOrder : MenuBase<MenuOrder>
{
    public void Show(Action onClose, int orderActivityId)
    {
        base.Show(true);
        m_onUnload = onClose;
    }
}
