using System;

//*********************************************************************
/// <summary>
///  Menu class of the gacha (recruiting maids)
/// </summary>
//*********************************************************************
public class MenuGacha : MenuBase<MenuGacha>
{
    public UIMenuGacha m_menuCtrl;     // controller of this menu

    public void Show(Action onClose)
    {
        base.Show(true);
        m_menuCtrl = Controller as UIMenuGacha;
        m_menuCtrl.Initialize(onClose);
    }
}
