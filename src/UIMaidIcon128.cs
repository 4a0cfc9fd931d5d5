using UnityEngine;

/// <summary>
/// Shows the 128-pixel maid icon (Maid128 folder) on a UITexture once CKResCache has loaded it; the texture is returned at once.
/// </summary>
public static class UIMaidIcon128
{
    public static UITexture SetTexture(UITexture tex, string name)
    {
        Singleton<CKResCache>.ins.LoadMaid128(name, res => tex.mainTexture = res.m_obj as Texture);
        return tex;
    }
}
