/*
 * Shows the text input box as a modal menu, then passes the initial text, title, length limit and
 * callback to its controller.
 */
using UnityEngine;
using System;

// 文本输入框菜单控制类
public class MenuInputBox : MenuBase<MenuInputBox>
{
    public UIMenuInputBox m_menuCtrl; // 菜单控制类

    public override bool IsFullScreen
    {
        get { return false; }
    }

    public void Show( string text, string title, int maxChars, Action<string> onClick )
    {
        base.Show( true );
        m_menuCtrl = Controller as UIMenuInputBox;
        m_menuCtrl.Initialize( text, title, maxChars, onClick );
    }
}
