using UnityEngine;
using System;

//*********************************************************************
/// <summary>
/// Controller of MenuLOMO
/// </summary>
//*********************************************************************
public class UIMenuLOMO : MenuRootController
{
    public UITexture m_texLOMO;   // texture of lomo picture

    // options of fade animation
    private Action m_onFadeIn;
    private bool m_isFadingIn   = false;
    private bool m_isFadingOut  = false;


    /// <summary>
    ///  Fade-in effect with lomo picture
    /// </summary>
    public void FadeIn( Action onFadeIn )
    {
        // While a fade-in runs, only the callback is replaced; a fade-out is cut short by the
        // fade-in, whose tween takes its place.
        m_onFadeIn = onFadeIn;

        if( !m_isFadingIn ) {
            m_isFadingIn = true;
            m_isFadingOut = false;

            m_texLOMO.color = Singleton<MenuLOMO>.ins.m_color;
            m_texLOMO.alpha = 0.0f;
            TweenAlpha tween = TweenAlpha.Begin(m_texLOMO.cachedGameObject, 
                Singleton<MenuLOMO>.ins.m_duration, 1.0f);
            tween.onFinished = delegate(UITweener x) {
                m_isFadingIn = false;

                if( m_onFadeIn != null ) {
                    m_onFadeIn();
                }
            };
        }
    }

    /// <summary>
    ///  Fade-out effect with lomo picture
    /// </summary>
    public void FadeOut()
    {
        if( !m_isFadingIn && !m_isFadingOut ) {
            m_isFadingOut = true;

            m_texLOMO.alpha = 1.0f;
            // Fade-out always lasts one second, unlike the configurable fade-in.
            TweenAlpha tween = TweenAlpha.Begin(m_texLOMO.cachedGameObject, 1.0f, 0.0f);
            tween.onFinished = delegate(UITweener x) {
                m_isFadingOut = false;
                Hide();
            };
        }
    }
}
