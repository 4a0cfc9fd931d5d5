using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Menu.DragMenuBase
{
    /// <summary>
    /// Abstract class for creating Drag Slots Menu
    /// </summary>
    public abstract class DragSlotsControl<T, TData> : MonoBehaviour where T : BaseSlotControl<TData>, new()
    {
        /// <summary>
        /// Reference Slot is the ReferenceSlot for all referenced slot
        /// Don't tag it with new keyword since unity engine will construct it automatically
        /// </summary>
        public T ReferenceSlot;

        /// <summary>
        /// It will be the parent of all slot we generate
        /// </summary>
        public UIGrid AllSlotsPackageGrid;

        /// <summary>
        /// Slot spring panel
        /// </summary>
        public SpringPanel SlotsSpringPanel;

        /// <summary>
        /// This property is the position of SlotsSpringPanel when it is created
        /// </summary>
        public abstract Vector3 DefaultSpringTargetPosition { get; }

        /// <summary>
        /// Index 0 is always ReferenceSlot itself, added in Awake; clones follow it.
        /// </summary>
        protected readonly List<T> SlotList = new List<T>();

        private void Awake()
        {
            // The guard stops the template being added twice if the list was already filled.
            if (SlotList.Count == 0)
            {
                SlotList.Add(ReferenceSlot);
            }
        }

        /// <summary>
        /// Spring panel from now target anchor to specify reward.
        /// </summary>
        /// <param name="itemIndex">Index of the item to spring to.</param>
        public virtual void SpringPanelAtItemIndex(uint itemIndex)
        {
            // Integer division: with 3 items per slot, item 7 falls in slot 2.
            var targetSlotIndex = itemIndex / ReferenceSlot.DefaultItemNumberInASlot;
            // Near the top the panel first overshoots by the full list height at high strength,
            // then springs back to the default position.
            if (targetSlotIndex <= 1)
            {
                SlotsSpringPanel.target = DefaultSpringTargetPosition + Vector3.up * AllSlotsPackageGrid.cellHeight * SlotList.Count;
                SlotsSpringPanel.strength = 100;
                SlotsSpringPanel.enabled = true;
                SlotsSpringPanel.onFinished = () =>
                {
                    SlotsSpringPanel.strength = 50;
                    SlotsSpringPanel.target = DefaultSpringTargetPosition;
                    SlotsSpringPanel.enabled = true;
                    SlotsSpringPanel.onFinished = () =>
                    {
                        SlotsSpringPanel.enabled = false;
                    };
                };
            }
            else if (targetSlotIndex >= SlotList.Count - 2)
            {
                SlotsSpringPanel.transform.localPosition = DefaultSpringTargetPosition;
                SlotsSpringPanel.strength = 50;
                SlotsSpringPanel.target = DefaultSpringTargetPosition + Vector3.up * AllSlotsPackageGrid.cellHeight * (SlotList.Count - 3);
                SlotsSpringPanel.enabled = true;
                SlotsSpringPanel.onFinished = () =>
                {
                    SlotsSpringPanel.onFinished = () =>
                    {
                        SlotsSpringPanel.enabled = false;
                    };
                };
            }
            else
            {
                SlotsSpringPanel.transform.localPosition = DefaultSpringTargetPosition;
                SlotsSpringPanel.strength = 50;
                // In the middle the target slot sits one row below the top, leaving the previous
                // slot visible.
                SlotsSpringPanel.target = DefaultSpringTargetPosition + Vector3.up * AllSlotsPackageGrid.cellHeight * (targetSlotIndex - 1);
                SlotsSpringPanel.enabled = true;
                SlotsSpringPanel.onFinished = () =>
                {
                    // The outer onFinished only swaps in a handler that disables the panel on the
                    // next finish.
                    SlotsSpringPanel.onFinished = () =>
                    {
                        SlotsSpringPanel.enabled = false;
                    };
                };
            }


            AllSlotsPackageGrid.enabled = true;
            AllSlotsPackageGrid.sorted = true;
            AllSlotsPackageGrid.repositionNow = true;
        }

        /// <summary>
        /// Initializes the rewards menu slots.
        /// </summary>
        /// <param name="allItemStateList">All reward data.</param>
        /// <param name="targetItemIndex">Reward index.</param>
        public void Init(List<TData> allItemStateList, uint targetItemIndex = 0)
        {
            StartCoroutine(AsynInitCore(allItemStateList, targetItemIndex));
        }


        private IEnumerator AsynInitCore(List<TData> allItemStateList, uint targetItemIndex)
        {
            if (allItemStateList.Count > 0)
            {
                // Slot count is rounded up, e.g. 7 items at 3 per slot gives 3 slots.
                int realDataCount = (int)Math.Ceiling(Math.Abs(allItemStateList.Count * 1f / ReferenceSlot.DefaultItemNumberInASlot));
                // Loops over the larger of the existing and needed counts so surplus slots from an
                // earlier Init are destroyed.
                int maxItemCount = SlotList.Count > realDataCount ? SlotList.Count : realDataCount;
                for (int i = 0; i < maxItemCount; i++)
                {
                    if (i < realDataCount)
                    {
                        if (i >= SlotList.Count)
                        {
                            // Clones are appended in order, so a new clone always takes position
                            // i.
                            SlotList.Add((T)ReferenceSlot.Clone(ReferenceSlot.transform.localPosition - Vector3.up, ReferenceSlot.transform.localScale, ReferenceSlot.transform.localRotation));
                        }

                        var itemListForOneSlot = new List<TData>();
                        for (int j = 0; j < ReferenceSlot.DefaultItemNumberInASlot; j++)
                        {
                            int itemIndex = i * ReferenceSlot.DefaultItemNumberInASlot + j;
                            if (itemIndex < allItemStateList.Count)
                            {
                                itemListForOneSlot.Add(allItemStateList[itemIndex]);
                            }
                        }

                        SlotList[i].Init(i, itemListForOneSlot);
                        // One slot is filled per frame to spread the work.
                        yield return null;
                    }
                    else
                    {
                        // Surplus slots are removed from the end; the loop never reaches index 0
                        // here, because realDataCount is at least 1.
                        int currentSlotSize = SlotList.Count;
                        SlotList[currentSlotSize - 1].Terminate();
                        SlotList.RemoveAt(currentSlotSize - 1);
                    }
                }

                // The grid is shown again here, as an earlier Init with an empty list hid it.
                AllSlotsPackageGrid.gameObject.SetActive(true);
                AllSlotsPackageGrid.enabled = true;
                AllSlotsPackageGrid.sorted = true;
                AllSlotsPackageGrid.repositionNow = true;

                // Waits a frame so the grid repositions before the slots are shown and the spring
                // is set up.
                yield return null;

                foreach (var slot in SlotList)
                {
                    slot.Active();
                }
                SpringPanelAtItemIndex(targetItemIndex);
            }
            else
            {
                // With an empty list, slots and the grid are hidden, not destroyed, so a later
                // Init can reuse them.
                foreach (var item in SlotList)
                {
                    item.gameObject.SetActive(false);
                }
                AllSlotsPackageGrid.gameObject.SetActive(false);
            }
            // Hides the connecting indicator on both paths.
            Singleton<MenuConnecting>.ins.Hide();
        }
    }
}
