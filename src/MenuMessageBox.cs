using UnityEngine;
using System;

//*********************************************************************
// Menu class for simple message box (text, title, ok and cancel button)
//*********************************************************************
public class MenuMessageBox : MenuBase<MenuMessageBox>
{
    public UIMenuMessageBox m_menuCtrl;    // controller of this menu
    /// <summary>
    /// Priority of the box currently shown.
    /// </summary>
    private int m_curPriority;

    public override bool IsFullScreen
    {
        get { return false; }
    }

    // @param onClick   call onClick(x) if user click OK(o) or CANCEL(x)
    public void Show( string text, string title = "", UIWidget.Pivot pivot = UIWidget.Pivot.Center, 
        Action onClick = null, int priority = 0, E_ModalLayer layer = E_ModalLayer.System )
    {
        SetLayer(layer);
        // A lower-priority request is dropped while a box is visible. An equal or higher one
        // replaces its content. SetLayer still runs first, even when the request is then dropped.
        if(IsShown && priority < m_curPriority) { return; }
        m_curPriority = priority;

        base.Show( true );

        m_menuCtrl = Controller as UIMenuMessageBox;
        m_menuCtrl.Initialize( text, title, onClick, null, pivot );

        // fade-in effect
        FadeIn();
    }

    /// <summary>
    /// This overload reports the choice as a bool instead of calling a plain Action.
    /// </summary>
    public void Show(string text, string title, Action<bool> onClick, UIWidget.Pivot pivot = UIWidget.Pivot.Center,
        int priority = 0, E_ModalLayer layer = E_ModalLayer.System)
    {
        SetLayer(layer);
        if (IsShown && priority < m_curPriority) { return; }
        m_curPriority = priority;

        base.Show(true);

        m_menuCtrl = Controller as UIMenuMessageBox;
        m_menuCtrl.Initialize(text, title, null, onClick, pivot);

        // fade-in effect
        FadeIn();
    }

    /// <summary>
    /// fade-in effect
    /// </summary>
    public override void FadeIn()
    {
        // Input stays blocked until the open animation finishes, so a button cannot be pressed
        // mid-animation.
        BlockInput();
        m_menuCtrl.m_animFadein.Play(OpenInput);
    }

    /// <summary>
    ///  Close the message box with fade-out effect
    /// </summary>
    public void FadeOut( bool isOK )
    {
        // Input is blocked during the closing animation so the box cannot be clicked twice. The
        // box hides when the animation ends.
        BlockInput();

        if( isOK ) {
            m_menuCtrl.m_animConfirm.Play(Hide);
        }
        else {
            m_menuCtrl.m_animCancel.Play(Hide);
        }
    }
}
