/// <summary>
/// Game state GS_Lobby: the lobby menu.
/// </summary>
public class GS_Lobby : GameState
{
    public override void OnEnter()
    {
        Singleton<MenuLobby>.ins.Show();
    }
}
