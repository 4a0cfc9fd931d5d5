using UnityEngine;
using System;

//*********************************************************************
// Lomo picture menu
//*********************************************************************
public class MenuLOMO : MenuBase<MenuLOMO>
{
    public UIMenuLOMO m_menuCtrl;    // controller of this menu

    // options of fade animation
    public Color m_color;
    public float m_duration;

    public override bool IsFullScreen
    {
        get { return false; }
    }

    /// <summary>
    /// Show the lomo menu with fade-in effect
    /// </summary>
    public void FadeIn( Color color, float duration, Action onFadeIn )
    {
        SetLayer(E_ModalLayer.Top);
        // Shown as non-modal, so it neither blocks input nor joins the modal stack.
        base.Show( false );

        m_color = color;
        // Stored before FadeIn because the controller reads both values from the singleton.
        m_duration = duration;

        // start fade-in animation
        m_menuCtrl = Controller as UIMenuLOMO;
        m_menuCtrl.FadeIn( onFadeIn );
    }

    /// <summary>
    /// Close the loma menu with fade-out effect
    /// </summary>
    public override void FadeOut()
    {
        // This is ignored unless FadeIn has already fetched the controller.
        if( IsShown && m_menuCtrl != null ) {
            m_menuCtrl.FadeOut();
        }
    }
}
