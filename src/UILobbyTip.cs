using System;
using UnityEngine;

/// <summary>
/// The lobby's tip label: it tells the first hint the server flagged (GameHintManager), with
/// the text "LOBBY_Tip" + the hint's name, and is empty when there is none. s_current is the
/// tip of the lobby that is open.
/// </summary>
public class UILobbyTip : MonoBehaviour
{
    public static UILobbyTip s_current = null;

    public UILabel m_label;

    void Awake()
    {
        s_current = this;
    }

    void OnDestroy()
    {
        if (s_current == this)
        {
            s_current = null;
        }
    }

    public void UpdateLabel()
    {
        m_label.text = string.Empty;
        foreach (E_HintType hint in Enum.GetValues(typeof(E_HintType)))
        {
            if (hint != E_HintType.None && MonoSingleton<GameHintManager>.ins.HasFlag(hint))
            {
                m_label.text = Localization.instance.Get("LOBBY_Tip" + hint);
                break;
            }
        }
    }
}
