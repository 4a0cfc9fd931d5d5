using System;
using System.Collections;
using UnityEngine;

//*************************************************************************
/// <summary>
/// Plays the music (BGM), sound effects (SFX) and voices (VOX) by name, at the volume of
/// their channel. There is no sound device: what plays is written to the log.
/// </summary>
//*************************************************************************
public class AudioManager : MonoSingleton<AudioManager>
{
    private string m_curBGM = string.Empty;
    private float[] m_volumes = { 1f, 1f, 1f };     // by E_AudioType

    /// <summary>
    /// Starts the music and gives the name of the music it replaced, so it can be played again.
    /// </summary>
    public string PlayBGM(string name)
    {
        string last = m_curBGM;
        m_curBGM = name;
        Play(E_AudioType.BGM, name);
        return last;
    }

    public void StopBGM()
    {
        Debug.Log("Stop BGM " + m_curBGM);
        m_curBGM = string.Empty;
    }

    public void PlaySFX(string name)
    {
        Play(E_AudioType.SFX, name);
    }

    /// <summary>
    /// Plays the effect after delay seconds; onEnd runs once it has played.
    /// </summary>
    public void PlaySFX(string name, float delay, Action onEnd, bool loop)
    {
        StartCoroutine(PlayLater(E_AudioType.SFX, loop ? name + " (loop)" : name, delay, onEnd));
    }

    public void PlayVOX(string name, float delay)
    {
        StartCoroutine(PlayLater(E_AudioType.VOX, name, delay, null));
    }

    public void SetBGMVolume(float volume)
    {
        m_volumes[(int)E_AudioType.BGM] = volume;
    }

    public void SetSFXVolume(float volume)
    {
        m_volumes[(int)E_AudioType.SFX] = volume;
    }

    public void SetVOXVolume(float volume)
    {
        m_volumes[(int)E_AudioType.VOX] = volume;
    }

    private IEnumerator PlayLater(E_AudioType type, string name, float delay, Action onEnd)
    {
        yield return new WaitForSeconds(delay);
        Play(type, name);
        if (onEnd != null) {
            onEnd();
        }
    }

    private void Play(E_AudioType type, string name)
    {
        Debug.Log("Play " + type + " " + name + " at volume " + m_volumes[(int)type]);
    }
}
