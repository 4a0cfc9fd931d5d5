/// <summary>
/// Game state GS_Startup: the login menu. With the setting LOCAL_MODE the game plays without a
/// server: local mode with the default local player, straight to the lobby.
/// </summary>
public class GS_Startup : GameState
{
    public override void OnEnter()
    {
        Singleton<MenuLogin>.ins.Show();
        if (Singleton<GameDefine>.ins.LOCAL_MODE) {
            MenuLogin.EnterLocalMode();
            Singleton<MenuLogin>.ins.m_menuCtrl.GoToLobby();
        }
    }
}
