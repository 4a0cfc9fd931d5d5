using UnityEngine;

/// <summary>
/// Shows the 512-pixel whole-body maid picture (Maid512Whole folder) on a UITexture once CKResCache has loaded it; the texture is returned at once.
/// </summary>
public static class UIMaidIcon512Whole
{
    public static UITexture SetTexture(UITexture tex, string name)
    {
        Singleton<CKResCache>.ins.LoadMaid512Whole(name, res => tex.mainTexture = res.m_obj as Texture);
        return tex;
    }
}
