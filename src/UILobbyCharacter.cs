using UnityEngine;

/// <summary>
/// The character standing in the lobby (UIMenuLobby.m_stone).
/// </summary>
public class UILobbyCharacter : MonoBehaviour
{
}
