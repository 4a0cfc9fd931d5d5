using UnityEngine;

/// <summary>
/// Shows a background (Background folder) on a UITexture once CKResCache has loaded it; the texture is returned at once.
/// </summary>
public static class UIBGTexture
{
    public static UITexture SetTexture(UITexture tex, string name)
    {
        Singleton<CKResCache>.ins.LoadBGTexture(name, res => tex.mainTexture = res.m_obj as Texture);
        return tex;
    }
}
