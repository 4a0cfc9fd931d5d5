namespace Assets.Scripts.Menu.MenuDailyReward
{
    //*********************************************************************
    /// <summary>
    ///  Controller of MenuDailyReward; its close button sends Unload
    /// </summary>
    //*********************************************************************
    public class UIMenuDailyReward : MenuRootController
    {
    }
}
