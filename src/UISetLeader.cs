using UnityEngine;

/// <summary>
/// The leader mark on a formation slot.
/// </summary>
public class UISetLeader : MonoBehaviour
{
    public UILabel m_label;
    public UISprite m_sprite;
}
