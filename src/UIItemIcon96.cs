using UnityEngine;

/// <summary>
/// Shows the 96-pixel item icon (Item96 folder) on a UITexture once CKResCache has loaded it; the texture is returned at once.
/// </summary>
public static class UIItemIcon96
{
    public static UITexture SetTexture(UITexture tex, string name)
    {
        Singleton<CKResCache>.ins.LoadItem96(name, res => tex.mainTexture = res.m_obj as Texture);
        return tex;
    }
}
