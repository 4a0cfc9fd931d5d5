using UnityEngine;
using System;

//*********************************************************************
// Menu class for a popup wheel: picks one of a list of names
//*********************************************************************
public class MenuPopupWheel : MenuBase<MenuPopupWheel>
{
    public UIMenuPopupWheel m_menuCtrl;    // controller of this menu

    public override bool IsFullScreen
    {
        get { return false; }
    }

    public void Show( string[] items, string current, Action<string> onChanged )
    {
        base.Show( true );

        m_menuCtrl = Controller as UIMenuPopupWheel;
        m_menuCtrl.Initialize( items, current, onChanged );
    }
}
