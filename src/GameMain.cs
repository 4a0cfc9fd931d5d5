using UnityEngine;

/// <summary>
/// Start class of the game, carried by the first scene's GameObject.
/// </summary>
public class GameMain : MonoBehaviour
{
    void Start()
    {
        MonoSingleton<GameStateManager>.ins.ChangeToState(typeof(GS_Startup));
    }

    /// <summary>
    /// Goes back to the start, where the player logs in again; the menus shown before are unloaded.
    /// </summary>
    public static void ReLogin()
    {
        MonoSingleton<MenuManager>.ins.UnloadAllMenus();
        MonoSingleton<GameStateManager>.ins.ChangeToState(typeof(GS_Startup));
    }
}
