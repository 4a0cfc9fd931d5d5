using UnityEngine;

/// <summary>
/// Shows the 128-pixel chip icon (Chip128 folder) on a UITexture once CKResCache has loaded it; the texture is returned at once.
/// </summary>
public static class UIChipIcon128
{
    public static UITexture SetTexture(UITexture tex, string name)
    {
        Singleton<CKResCache>.ins.LoadChip128(name, res => tex.mainTexture = res.m_obj as Texture);
        return tex;
    }
}
