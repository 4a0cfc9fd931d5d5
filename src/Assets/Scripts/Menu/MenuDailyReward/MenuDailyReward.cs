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
        private Action m_onClose;

        public void Show(Action onClose)
        {
            m_onClose = onClose;
            base.Show(true);
        }

        /// <summary>
        /// Closing the menu runs the close callback once.
        /// </summary>
        public override void Unload()
        {
            base.Unload();
            if (m_onClose != null)
            {
                Action action = m_onClose;
                m_onClose = null;
                action();
            }
        }
    }
}
