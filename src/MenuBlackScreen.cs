using UnityEngine;
using System;

//*********************************************************************
/// <summary>
/// Menu class for black screen fade-in/fade-out
/// </summary>
//*********************************************************************
public class MenuBlackScreen : MenuBase<MenuBlackScreen>
{
    public UIMenuBlackScreen m_menuCtrl;    // controller of this menu
    public Color m_color;

    public override bool IsFullScreen
    {
        get { return false; }
    }

    /// <summary>
    ///  Show the black menu with fade-in effect
    /// </summary>
    public void FadeIn(Color color, Action onFadeIn)
    {
        // The Top layer places it above Normal menus. Showing it as modal also blocks input during
        // the fade.
        SetLayer(E_ModalLayer.Top);
        base.Show( true );
        // Set before FadeIn because the controller reads this color from the singleton.
        m_color = color;

        // start fade-in animation
        m_menuCtrl = Controller as UIMenuBlackScreen;
        m_menuCtrl.FadeIn( onFadeIn );
    }

    /// <summary>
    ///  Close the black menu with fade-out effect
    /// </summary>
    public override void FadeOut()
    {
        // Uses a one-second fade by default.
        FadeOut(1.0f);
    }
    public void FadeOut( float duration )
    {
        // This is ignored before the first FadeIn, because the controller is only fetched there.
        if( IsShown && m_menuCtrl != null ) {
            m_menuCtrl.FadeOut(duration);
        }
    }
}
