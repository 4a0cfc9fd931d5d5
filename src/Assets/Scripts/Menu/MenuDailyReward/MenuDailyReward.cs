using System;

namespace Assets.Scripts.Menu.MenuDailyReward
{
    //*********************************************************************
    /// <summary>
    ///  Menu class of the daily sign-in reward
    /// </summary>
    //*********************************************************************
    public class MenuDailyReward : MenuBase<MenuDailyReward>
    {
        public void Show(Action onClose)
        {
            m_onUnload = onClose;
            base.Show(true);
        }
    }
}
