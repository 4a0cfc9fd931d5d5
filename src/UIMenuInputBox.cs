/*
 * Holds the input field for MenuInputBox. On submit it trims the text, passes it through
 * NameCreater.ReplaceIllegalWords and hands the result to the caller's callback once.
 */
using UnityEngine;
using System;

// 文本输入框菜单组件
public class UIMenuInputBox : MenuRootController
{
    public UIInput m_input;
    private int m_maxChars;
    private Action<string> m_onClick;

    public void Initialize( string text, string title, int maxChars, Action<string> onClick )
    {
        m_input.text = text;
        m_maxChars = maxChars;
        // When a limit is set the field takes 10 extra characters, so a limit of 8 allows 18; the
        // text is cut to the exact limit after submit.
        m_input.maxChars = maxChars + ( maxChars > 0 ? 10 : 0 );
        m_input.selected = true;
        m_onClick = onClick;
    }

    void OnBG()
    {
        Hide();
    }

    void OnSubmit( string text )
    {
        Hide();
        if ( m_onClick != null )
        {
            string result = NameCreater.ReplaceIllegalWords( m_input.text.Trim() );
            if ( m_maxChars > 0 && result.Length > m_maxChars )
            {
                result = result.Substring( 0, m_maxChars );
            }
            // The callback is cleared before it is called, so a second submit won't call it again.
            Action<string> onClick = m_onClick;
            m_onClick = null;
            onClick( result );
        }
    }
}
