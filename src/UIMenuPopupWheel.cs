using UnityEngine;
using System;

//*********************************************************************
//  controller of MenuPopupWheel: OnPrev/OnNext turn the wheel, OnOK closes it and reports the
//  name shown, OnBG closes it silently
//*********************************************************************
public class UIMenuPopupWheel : MenuRootController
{
    public UILabel m_lbItem;
    private string[] m_items;
    private int m_index;
    private Action<string> m_onChanged;

    /// <summary>
    /// The wheel starts at current, or at the first name when current is not in the list.
    /// </summary>
    public void Initialize( string[] items, string current, Action<string> onChanged )
    {
        m_items = items;
        m_index = Mathf.Max( 0, Array.IndexOf( items, current ) );
        m_onChanged = onChanged;
        UpdateLabel();
    }

    void OnPrev()
    {
        Turn( -1 );
    }

    void OnNext()
    {
        Turn( 1 );
    }

    void Turn( int step )
    {
        if( m_items.Length > 0 ) {
            m_index = ( m_index + step + m_items.Length ) % m_items.Length;
            UpdateLabel();
        }
    }

    void UpdateLabel()
    {
        m_lbItem.text = m_items.Length > 0 ? m_items[m_index] : string.Empty;
    }

    void OnOK()
    {
        Hide();
        Action<string> onChanged = m_onChanged;
        m_onChanged = null;
        if( onChanged != null && m_items.Length > 0 ) {
            onChanged( m_items[m_index] );
        }
    }

    void OnBG()
    {
        Hide();
    }
}
