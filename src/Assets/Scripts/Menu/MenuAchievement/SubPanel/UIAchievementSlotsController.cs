/*
 * Gives the achievement slot list a spring panel rest position of (-90, -90, 0); the drag base
 * scrolls from this point by cell height.
 */
using Assets.Scripts.Menu.DragMenuBase;
using UnityEngine;

namespace Assets.Scripts.Menu.MenuAchievement.SubPanel
{
    class UIAchievementSlotsController : DragSlotsControl<UIAchievementSlot, AchievementDragSlotData>
    {
        public override Vector3 DefaultSpringTargetPosition
        {
            get { return new Vector3(-90, -90, 0); }
        }
    }
}
