/*
 * Shows a localized announcement through a fade. Announce stores the text key and starts the fade
 * with -1, and the fade-out completion puts the localized text into the label. QuitAnnounce clears
 * the label and starts the fade with 1. The announcing flag stays true from either start until the
 * matching fade callback, which OnEnable subscribes and OnDisable removes.
 */
using UnityEngine;

public class Announcer : BasePanelController
{
    /// <summary>
    /// Set in Awake by the last instance to wake, so Instance() returns null before any Awake has
    /// run.
    /// </summary>
    private static Announcer mInstance = null;

    private UILabel mLabel;

    public FadeInOut mFade;
    private string mContent;
    private bool mAnnouncing;

    private float mAnnounceTime;

    public static Announcer Instance()
    {
        return mInstance;
    }

    public bool Announcing
    {
        get { return mAnnouncing; }
    }
    public float AnnounceTime
    {
        get { return mFade.mFadeTime; }
    }

    void Awake()
    {
        mInstance = this;

        mCachedTrans = gameObject.transform;
    }
    
	void Start () {
        mLabel = gameObject.GetComponent<UILabel>();
	}

    public void Announce(string content)
    {
        mAnnouncing = true;

        mContent = content;

        mFade.StartFade(-1);

        NPCFactory.Instance().ClearPool();
    }

    public void QuitAnnounce()
    {
        mAnnouncing = true;

        mLabel.text = string.Empty;

        mFade.StartFade(1);
    }

    public void OnFadeOutComplete()
    {
        mAnnouncing = false;

        mLabel.text = Localization.instance.Get(mContent);
    }

    public void OnFadeInComplete()
    {
        mAnnouncing = false;
    }

    void OnEnable()
    {
        mFade.fadeOutComplete += OnFadeOutComplete;
        mFade.fadeInComplete += OnFadeInComplete;
    }

    void OnDisable()
    {
        mFade.fadeOutComplete -= OnFadeOutComplete;
        mFade.fadeInComplete -= OnFadeInComplete;
    }

    public bool CheckState()
    {
        return mAnnouncing;
    }

    public override void ChangeZValue(float z_value)
    {
        base.ChangeZValue(z_value);

        Vector3 localPos = mFade.transform.localPosition;
        // The fade object is placed one unit beyond the z value given to the panel.
        localPos.z = z_value + 1;

        mFade.transform.localPosition = localPos;
    }
}
