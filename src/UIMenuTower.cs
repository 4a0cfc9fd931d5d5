using System;

//*********************************************************************
//  controller of MenuTower
//*********************************************************************
public class UIMenuTower : MenuRootController
{
    private Action m_onClose;

    public void Initialize(Action onClose)
    {
        m_onClose = onClose;
    }
}
