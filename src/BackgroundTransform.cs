/*
 * Singleton wrapper around a background UITexture. Translate swaps the texture by index, and
 * StartAnim tints it from full white to a grey level of 200 over one second.
 */
using UnityEngine;

public class BackgroundTransform : MonoBehaviour
{
    private static BackgroundTransform mInstance = null;

    private UITexture mTexture;

    public static BackgroundTransform Instance()
    {
        return mInstance;
    }

    void Awake()
    {
        mInstance = this;

        mTexture = gameObject.GetComponent<UITexture>();
    }

    void Start()
    {
    }

    /// <summary>
    /// For bgIndex 3 the texture name passed on is "bg_3".
    /// </summary>
    public void Translate(int bgIndex)
    {
        UIBGTexture.SetTexture(mTexture, "bg_" + bgIndex);
    }

    public void StartAnim()
    {
        if (mTexture == null)
            return;

        mTexture.color = new Color32(255, 255, 255, 255);

        TweenColor.Begin(gameObject, 1.0f, new Color32(200, 200, 200, 255));
    }

    public void SetPlotBackgroundEffect()
    {
        // Sets the same grey that StartAnim ends on, but at once and without a tween.
        mTexture.color = new Color32(200, 200, 200, 255);
    }
}
