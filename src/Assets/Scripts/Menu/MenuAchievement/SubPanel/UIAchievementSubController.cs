/*
 * Keeps one list of achievement entries for a panel. Init stores the list and marks the panel
 * shown, Show activates the panel and passes the stored list to the slots controller, and Disable
 * hides the panel and clears the flag.
 */
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;

namespace Assets.Scripts.Menu.MenuAchievement.SubPanel
{
    class UIAchievementSubController : MonoBehaviour
    {
        public UIAchievementSlotsController AchievementSlotsController;

        private List<AchievementDragSlotData> _innerSlotDatas;

        public bool IsShown { get; private set; }

        public void Init(List<AchievementDragSlotData> list)
        {
            _innerSlotDatas = list;
            IsShown = true;
        }

        public void Show()
        {
            gameObject.SetActive(true);
            AchievementSlotsController.Init(_innerSlotDatas);
        }

        public void Disable()
        {
            gameObject.SetActive(false);
            IsShown = false;
        }

    }
}
