/// <summary>
/// Tower flow of PlayerInfoManager: entering opens the tower menu.
/// </summary>
public class CTowerEngine
{
    public void EnterTowerMenu()
    {
        Singleton<MenuTower>.ins.OpenTower();
    }
}
