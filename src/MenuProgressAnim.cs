using System;
using UnityEngine;

/// <summary>
/// Plays a numbered progress animation prefab and stores the callback run when it ends or is
/// skipped.
/// </summary>
public class MenuProgressAnim : MenuBase<MenuProgressAnim>
{
    public UIMenuProgressAnim m_menuCtrl;

    public Action m_onEnd;

    public void Play(int id, Action onEnd = null, bool canSkip = true)
    {
        // m_onEnd is set before Play starts, so an animation that ends inside Play runs this
        // callback.
        this.m_onEnd = onEnd;
        this.Show(true);
        this.m_menuCtrl = base.Controller as UIMenuProgressAnim;
        this.m_menuCtrl.Initiate(id, canSkip);
        this.m_menuCtrl.Play();
    }
}
