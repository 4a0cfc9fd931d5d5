using System;

//*********************************************************************
/// <summary>
///  Menu class of the world map
/// </summary>
//*********************************************************************
public class MenuWorldMap : MenuBase<MenuWorldMap>
{
    public UIMenuWorldMap m_menuWorldMap;     // controller of this menu

    public void Show(Action onClose)
    {
        m_onUnload = onClose;
        base.Show(true);
        m_menuWorldMap = Controller as UIMenuWorldMap;
    }
}
