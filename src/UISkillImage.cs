using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// A skill cut-in (the prefab "Prefabs/UISkillImage"): the maids' pictures one after another,
/// tinted, each with its line of the spell, over a background fading between two colours, with the
/// voice's subtitle; then it is destroyed and onEnd runs.
/// </summary>
public class UISkillImage : MonoBehaviour
{
    private const float IMAGE_TIME = 0.6f;

    public UITexture m_texture;
    public UISprite m_bg;
    public UILabel m_lbSpell;
    public UILabel m_lbVoice;

    private string[] m_images;
    private string[] m_spells;
    private Action m_onEnd;

    public static void Create(string[] images, Transform parent, string voice, Color tint, Color bgFrom, Color bgTo, string[] spells, Action onEnd)
    {
        UISkillImage img = MonoUtil.CreatePrefab(Resources.Load("Prefabs/UISkillImage") as GameObject, "UISkillImage", parent).GetComponent<UISkillImage>();
        img.m_texture.color = tint;
        img.m_bg.color = bgFrom;
        TweenColor.Begin(img.m_bg.gameObject, IMAGE_TIME * images.Length, bgTo);
        img.m_lbVoice.text = Localization.instance.Get(voice);
        img.m_images = images;
        img.m_spells = spells;
        img.m_onEnd = onEnd;
    }

    IEnumerator Start()
    {
        for (int i = 0; i < m_images.Length; i++) {
            Singleton<CKResCache>.ins.LoadMaid256(m_images[i], res => m_texture.mainTexture = res.m_obj as Texture);
            m_lbSpell.text = i < m_spells.Length ? m_spells[i] : string.Empty;
            yield return new WaitForSeconds(IMAGE_TIME);
        }
        Destroy(gameObject);
        m_onEnd();
    }
}
