using System;
using UnityEngine;

//*************************************************************************
/// <summary>
/// Plays a menu's animation and calls back when it ends. Prefabs here carry no animation clips
/// (missing art is blank), so an animation ends as soon as it starts.
/// </summary>
//*************************************************************************
public class UIAnimController : MonoBehaviour
{
    private float m_startTime = 0f;

    public float TimeSinceStart
    {
        get { return Time.time - m_startTime; }
    }

    public void Play(Action onEnd)
    {
        m_startTime = Time.time;
        if( onEnd != null ) {
            onEnd();
        }
    }

    public void Stop()
    {
    }
}
