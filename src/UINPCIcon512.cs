using UnityEngine;

/// <summary>
/// Shows the 512-pixel NPC picture (NPC512 folder) on a UITexture once CKResCache has loaded it; the texture is returned at once.
/// </summary>
public static class UINPCIcon512
{
    public static UITexture SetTexture(UITexture tex, string name)
    {
        Singleton<CKResCache>.ins.LoadNPC512(name, res => tex.mainTexture = res.m_obj as Texture);
        return tex;
    }
}
