using UnityEngine;
using System;

//*********************************************************************
// Menu class for a common tip: text with OK and Cancel
//*********************************************************************
public class MenuCommonTip : MenuBase<MenuCommonTip>
{
    public UIMenuCommonTip m_menuCtrl;    // controller of this menu

    public override bool IsFullScreen
    {
        get { return false; }
    }

    public void Show( string text, Action onOK, Action onCancel )
    {
        base.Show( true );

        m_menuCtrl = Controller as UIMenuCommonTip;
        m_menuCtrl.Initialize( text, onOK, onCancel );
    }
}
