using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Menu.DragMenuBase
{
    /// <summary>
    /// A template slot that is cloned for each row of a drag list and filled with
    /// DefaultItemNumberInASlot data items.
    /// </summary>
    public abstract class BaseSlotControl<TData> : MonoBehaviour
    {
        /// <summary>
        /// The index after clone from this control object
        /// </summary>
        public int CurrentIndex { get; protected set; }

        /// <summary>
        /// Define how many items should be in one slot
        /// </summary>
        public abstract int DefaultItemNumberInASlot { get; }

        /// <summary>
        /// Clone the object of this control
        /// </summary>
        public BaseSlotControl<TData> Clone(Vector3 localPosition, Vector3 localScale, Quaternion rotation)
        {
            // The world position given here is overwritten once the parent is set, by the local
            // position assigned below.
            var slotGameObject = (GameObject)Instantiate(gameObject, Vector3.one, Quaternion.identity);
            // Clones become siblings of the template, so they share its grid parent.
            slotGameObject.transform.parent = transform.parent;
            slotGameObject.transform.localPosition = localPosition;
            slotGameObject.transform.localScale = localScale;
            slotGameObject.transform.rotation = rotation;
            slotGameObject.SetActive(true);
            var ctrl = slotGameObject.GetComponent<BaseSlotControl<TData>>();
            return ctrl;
        }

        /// <summary>
        /// Terminate the object of this control
        /// </summary>
        public void Terminate()
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// Call me after clone operation
        /// </summary>
        public virtual void Init(int slotIndex, List<TData> rewardDataList)
        {
            // Slots are kept hidden after Init until Active is called, so they are not seen half
            // filled.
            gameObject.SetActive(false);
            CurrentIndex = slotIndex;
            // The name gets the index padded to three digits as a suffix, e.g. "UIAchievementSlot004",
            // so the grid, which sorts on names when sorted is set, keeps slot 10 after slot 9.
            name = GetType().ToString() + slotIndex.ToString("D3");
        }

        /// <summary>
        /// Call me after Init
        /// </summary>
        public virtual void Active()
        {
            gameObject.SetActive(true);
        }
    }
}
