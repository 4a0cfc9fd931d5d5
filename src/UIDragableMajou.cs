using UnityEngine;

/// <summary>
/// A maid's picture on a battle prepare seat, which the player drags to another seat.
/// </summary>
public class UIDragableMajou : MonoBehaviour
{
    /// <summary>
    /// Dropped on a seat, the maid takes it, and the maid sitting there takes this maid's seat.
    /// </summary>
    public void DropOnContainer(UIMajouContainer container)
    {
        UIDragableMajou other = container.GetComponentInChildren<UIDragableMajou>();
        Transform seat = transform.parent;
        transform.parent = container.transform;
        transform.localPosition = Vector3.zero;
        if (other != null && other != this) {
            other.transform.parent = seat;
            other.transform.localPosition = Vector3.zero;
        }
    }
}
