using UnityEngine;

/// <summary>
/// An NGUI 2 widget's size is its local scale.
/// </summary>
public static class UITextureExtension
{
    public static UITexture SetSize(this UITexture tex, Vector3 size)
    {
        tex.transform.localScale = size;
        return tex;
    }
}
