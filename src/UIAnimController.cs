using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays a menu's animation clip of m_length seconds and calls back when it ends; the widgets under
/// it that start hidden (alpha 0) appear over the clip. A prefab with no clip (missing art is
/// blank) has length 0 and ends as soon as it starts.
/// </summary>
public class UIAnimController : MonoBehaviour
{
    public float m_length = 0f;
    private float m_startTime = 0f;

    public float TimeSinceStart
    {
        get { return Time.time - m_startTime; }
    }

    public void Play(Action onEnd)
    {
        m_startTime = Time.time;
        if( m_length <= 0f ) {
            if( onEnd != null ) {
                onEnd();
            }
            return;
        }
        foreach( UIWidget widget in GetComponentsInChildren<UIWidget>(true) ) {
            if( widget.alpha == 0f ) {
                TweenAlpha.Begin(widget.gameObject, m_length, 1f);
            }
        }
        StartCoroutine(WaitEnd(onEnd));
    }

    private IEnumerator WaitEnd(Action onEnd)
    {
        yield return new WaitForSeconds(m_length);
        if( onEnd != null ) {
            onEnd();
        }
    }

    public void Stop()
    {
        StopAllCoroutines();
    }
}
