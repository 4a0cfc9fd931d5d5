using UnityEngine;

//*************************************************************************
/// <summary>
/// Keeps the hint flags (E_HintType bits) that the server sends as "_n".
/// </summary>
//*************************************************************************
public class GameHintManager : MonoSingleton<GameHintManager>
{
    private uint m_flags = 0;

    public void SetFlag(uint hintFlags)
    {
        m_flags = hintFlags;
    }

    /// <summary>
    /// Adds the hints kept in the local player's profile ("notify") to those of the last ack.
    /// </summary>
    public void UpdateNotifyFlags()
    {
        PlayerInfo player = Singleton<PlayerInfoManager>.ins.LocalPlayer;
        if (player != null) {
            m_flags |= (uint)player.profile.notify;
        }
    }

    public bool HasFlag(E_HintType hint)
    {
        return (m_flags & (uint)hint) != 0;
    }
}
