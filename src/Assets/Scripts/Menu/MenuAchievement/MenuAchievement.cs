/*
 * Opens, reloads and closes the achievement menu. Show and Reload both display the menu and cast
 * its controller to UIAchievementController; Show then opens the daily activity view, and Reload
 * redraws the current achievement. Close runs the stored close callback before unloading.
 */
using System;
using Assets.Scripts.Menu.MenuAchievement.SubPanel;

namespace Assets.Scripts.Menu.MenuAchievement
{
    public class MenuAchievement : MenuBase<MenuAchievement>
    {
        private Action _onCloseAction;

        internal UIAchievementController MenuCtrl { get; private set; }

        public void Show(Action onClose = null)
        {
            // The callback is kept until Close runs, and each later Show replaces it.
            _onCloseAction = onClose;

            Show(true);

            MenuCtrl = Controller as UIAchievementController;

            if (MenuCtrl == null)
            {
                return;
            } 

            MenuCtrl.OnClickDailyActivity();
        }

        public void Close()
        {
            if (_onCloseAction != null)
            {
                _onCloseAction();
            } 
            
            Unload();
        }

        public void Reload()
        {

            Show(true);
            MenuCtrl = Controller as UIAchievementController;
            if (MenuCtrl == null)
            {
                return;
            }
            
            MenuCtrl.ReloadCurrentAchievement();
        }
    }
}
