/*
 * Loads a numbered progress animation prefab and plays it under this controller. When the
 * animation ends or is skipped, the menu unloads and the end callback stored on the
 * MenuProgressAnim singleton runs. Initiate must run before Play.
 */
using SimpleJson;
using System;
using UnityEngine;

public class UIMenuProgressAnim : MenuRootController
{
    public UIAnimController m_anim;

    public UIWidget m_wgtSkip;

    private int mId;

    private GameObject mAnimPrefab;

    private UIAnimController m_animInPrefab;

    private Transform mCachedTrans;

    private bool m_canSkip;

    private void Awake()
    {
        this.mCachedTrans = base.transform;
    }

    public void Initiate(int id, bool canSkip)
    {
        this.mId = id;
        this.m_canSkip = canSkip;
        // The path ends in the id; for example, id 3 loads Prefabs/ProgressAnim/ProgressAnim3.
        this.mAnimPrefab = Resources.Load("Prefabs/ProgressAnim/ProgressAnim" + id) as GameObject;
        // On a load failure an error box and a log follow; mAnimPrefab stays null, and Play ends
        // at once.
        if (this.mAnimPrefab == null)
        {
            string text = "load animation prefab error";
            Singleton<MenuMessageBox>.ins.Show(text, string.Empty, UIWidget.Pivot.Center, null, 0, E_ModalLayer.System);
            Debug.LogError(text);
        }
    }

    public void Play()
    {
        if (this.mAnimPrefab == null)
        {
            this.OnAnimEnd();
            return;
        }
        // The instance is parented here and reset to the local origin, identity rotation and unit
        // scale, and OnAnimEnd is given to its UIAnimController as the end callback.
        GameObject animObj = UnityEngine.Object.Instantiate(this.mAnimPrefab) as GameObject;
        Transform animTrans = animObj.transform;
        animTrans.parent = this.mCachedTrans;
        animTrans.localPosition = Vector3.zero;
        animTrans.localRotation = Quaternion.identity;
        animTrans.localScale = Vector3.one;
        this.m_animInPrefab = animTrans.GetComponent<UIAnimController>();
        this.m_animInPrefab.Play(this.OnAnimEnd);
    }

    private void OnAnimEnd()
    {
        base.Unload();
        if (Singleton<MenuProgressAnim>.ins.m_onEnd != null)
        {
            Singleton<MenuProgressAnim>.ins.m_onEnd();
        }
    }

    private void OnBGClicked()
    {
        if (!this.m_canSkip)
        {
            return;
        }
        // A background click restarts m_anim by stopping it and playing it again with no end
        // callback.
        this.m_anim.Stop();
        this.m_anim.Play(null);
    }

    private void OnTopRightClicked()
    {
        if (!this.m_canSkip)
        {
            return;
        }
        // While the skip widget is fully transparent, the tap acts as a background click.
        // Otherwise the skip is logged with TimeSinceStart times ten, truncated (2.37 gives 23),
        // and the animation ends at once.
        if (this.m_wgtSkip.alpha == 0f)
        {
            this.OnBGClicked();
        }
        else
        {
            MonoSingleton<WWWConnect>.ins.LogDMPTutorialSkipAction(this.mAnimPrefab.name, this.mId, (int)(this.m_animInPrefab.TimeSinceStart * 10f), -1);
            this.OnAnimEnd();
        }
    }
}
