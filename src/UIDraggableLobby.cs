using UnityEngine;

/// <summary>
/// Drags the lobby's button pages sideways (UIMenuLobby.m_pageCtrl).
/// </summary>
public class UIDraggableLobby : MonoBehaviour
{
}
