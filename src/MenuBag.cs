using System;

//*********************************************************************
/// <summary>
///  Menu class of the bag (items, and the gifts page)
/// </summary>
//*********************************************************************
public class MenuBag : MenuBase<MenuBag>
{
    private Action m_onClose;

    public void Show(Action onClose)
    {
        base.Show(true);
        m_onClose = onClose;
    }

    /// <summary>
    /// The bag opened on its gifts page.
    /// </summary>
    public void ShowGift(Action onClose)
    {
        Show(onClose);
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
