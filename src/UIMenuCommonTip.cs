using UnityEngine;
using System;

//*********************************************************************
//  controller of MenuCommonTip: OK and Cancel close the tip, then call their own callback
//*********************************************************************
public class UIMenuCommonTip : MenuRootController
{
    public UILabel m_lbText;
    private Action m_onOK;
    private Action m_onCancel;

    public void Initialize( string text, Action onOK, Action onCancel )
    {
        m_lbText.text = text;
        m_onOK = onOK;
        m_onCancel = onCancel;
    }

    void OnOK()
    {
        Close( m_onOK );
    }

    void OnCancel()
    {
        Close( m_onCancel );
    }

    /// <summary>
    /// Both callbacks are cleared before the chosen one runs, so it may open the tip again.
    /// </summary>
    void Close( Action action )
    {
        Hide();
        m_onOK = null;
        m_onCancel = null;
        if( action != null ) {
            action();
        }
    }
}
