using System.Collections;

//*************************************************************************
/// <summary>
/// Game state GS_Tutorial: a new player names a role in the create-role menu; once the role
/// exists the game goes on to the lobby.
/// </summary>
//*************************************************************************
public class GS_Tutorial : GameState
{
    public override void OnEnter()
    {
        if (MonoSingleton<WWWConnect>.ins.Stage == E_PlayerStage.CreatePlayer) {
            Singleton<MenuRoleCreate>.ins.Show(true);
            MonoSingleton<GameStateManager>.ins.StartCoroutine(WaitForRole());
        }
        else {
            MonoSingleton<GameStateManager>.ins.ChangeToState(typeof(GS_Lobby));
        }
    }

    // The menu closes when the server has created the role (or, in local mode, when it is made locally).
    private IEnumerator WaitForRole()
    {
        while (Singleton<MenuRoleCreate>.ins.IsShown) {
            yield return null;
        }
        if (MonoSingleton<GameStateManager>.ins.CurState == this) {
            MonoSingleton<GameStateManager>.ins.ChangeToState(typeof(GS_Lobby));
        }
    }
}
