/*
 * Fades the UIWidget on the same object over mFadeTime seconds inside a coroutine, then raises the
 * completion event for that direction.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Fades its widget over mFadeTime: direction -1 fades out, 1 fades in, then raises the matching
/// event.
/// </summary>
public class FadeInOut : MonoBehaviour
{
    public float mFadeTime = 0.5f;

    public event Action fadeInComplete;
    public event Action fadeOutComplete;

    public void StartFade(int direction)
    {
        // Any running fade is cancelled first, so its completion event never fires.
        StopAllCoroutines();
        StartCoroutine(Fade(direction));
    }

    private IEnumerator Fade(int direction)
    {
        UIWidget widget = GetComponent<UIWidget>();
        // Any negative direction fades out from 1. Zero or positive fades in from 0. For example,
        // with mFadeTime 0.5 and t 0.25, a fade-out sets alpha to 0.5.
        float from = direction < 0 ? 1f : 0f;
        for (float t = 0f; t < mFadeTime; t += Time.deltaTime)
        {
            if (widget != null)
            {
                widget.alpha = Mathf.Lerp(from, 1f - from, t / mFadeTime);
            }
            yield return null;
        }
        if (widget != null)
        {
            widget.alpha = 1f - from;
        }
        Action done = direction < 0 ? fadeOutComplete : fadeInComplete;
        if (done != null)
        {
            done();
        }
    }
}
