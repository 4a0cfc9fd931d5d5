/*
 * Runs the black screen's alpha tweens for MenuBlackScreen. Fade-in takes the sprite from 0 to 1
 * over one second, in the color stored on the MenuBlackScreen singleton, then calls the stored
 * callback. Fade-out takes it from 1 to 0 and then hides the menu.
 */
using UnityEngine;
using System;

//*********************************************************************
/// <summary>
/// controller of MenuBlackScreen
/// </summary>
//*********************************************************************
public class UIMenuBlackScreen : MenuRootController
{
    public UISprite m_sprBlack;   // sprite of black screen

    // options of fade animation
    private Action m_onFadeIn;
    private bool m_isFadingIn   = false;
    private bool m_isFadingOut  = false;

    public void FadeIn(Action onFadeIn)
    {
        // The callback is stored before the busy check, so calling this during a fade-in changes
        // what that fade-in calls, and calling it during a fade-out stores it without starting a
        // tween.
        m_onFadeIn = onFadeIn;

        if( !m_isFadingIn && !m_isFadingOut ) {
            m_isFadingIn = true;

            m_sprBlack.color = Singleton<MenuBlackScreen>.ins.m_color;
            m_sprBlack.alpha = 0.0f;
            TweenAlpha tween = TweenAlpha.Begin(m_sprBlack.cachedGameObject, 1.0f, 1.0f);
            tween.onFinished = delegate(UITweener x) {
                m_isFadingIn = false;

                if( m_onFadeIn != null ) {
                    m_onFadeIn();
                }
            };
        }
    }

    /// <summary>
    ///  Fade-out effect with dark screen
    /// </summary>
    public void FadeOut( float duration )
    {
        // Ignored while either fade is running, so a fade-out asked for during a fade-in is
        // dropped.
        if( !m_isFadingIn && !m_isFadingOut ) {
            m_isFadingOut = true;

            m_sprBlack.alpha = 1.0f;
            TweenAlpha tween = TweenAlpha.Begin(m_sprBlack.cachedGameObject, duration, 0.0f);
            tween.onFinished = delegate(UITweener x) {
                m_isFadingOut = false;
                Hide();
            };
            tween.method = UITweener.Method.EaseIn;
        }
    }
}
