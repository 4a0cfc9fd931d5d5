using System;

//*********************************************************************
/// <summary>
///  Menu class of the bag (items, and the gifts page)
/// </summary>
//*********************************************************************
public class MenuBag : MenuBase<MenuBag>
{
    public void Show(Action onClose)
    {
        base.Show(true);
        m_onUnload = onClose;
    }

    /// <summary>
    /// The bag opened on its gifts page.
    /// </summary>
    public void ShowGift(Action onClose)
    {
        Show(onClose);
    }
}
