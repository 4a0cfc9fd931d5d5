/// <summary>
/// Game state GS_Tutorial: a new player goes through the beginner guide, which begins with naming
/// a role in the create-role menu and ends in the lobby; a role that exists goes on to the lobby.
/// </summary>
public class GS_Tutorial : GameState
{
    public override void OnEnter()
    {
        if (MonoSingleton<WWWConnect>.ins.Stage == E_PlayerStage.CreatePlayer) {
            BeginnerGuideManager.Instance().NextState();
        }
        else {
            MonoSingleton<GameStateManager>.ins.ChangeToState(typeof(GS_Lobby));
        }
    }
}
