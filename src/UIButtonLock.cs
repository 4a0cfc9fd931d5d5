using UnityEngine;

/// <summary>
/// A lock mark on a lobby button (UIMenuLobby.ButtonLocks).
/// </summary>
public class UIButtonLock : MonoBehaviour
{
}
