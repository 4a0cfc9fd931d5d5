using UnityEngine;

//*********************************************************************
// Menu class for dynamically loaded message
//*********************************************************************
public class MenuDynamicMessage : MenuBase<MenuDynamicMessage>
{
    public UIMenuDynamicMessage m_menuCtrl;    // controller of this menu

    public override bool IsFullScreen
    {
        get { return false; }
    }

    public void Show(string prefabName)
    {
        base.Show(true);

        // initialize menu controller
        m_menuCtrl = Controller as UIMenuDynamicMessage;
        // The controller exists only after base.Show, so Initialize must follow it.
        m_menuCtrl.Initialize(prefabName);
    }
}
