using System;

//*********************************************************************
/// <summary>
///  Menu class of the gift code entry
/// </summary>
//*********************************************************************
public class MenuCDKey : MenuBase<MenuCDKey>
{
    public void Show(Action onClose)
    {
        base.Show(true);
        m_onUnload = onClose;
    }
}
