using UnityEngine;

/// <summary>
/// A seat of the battle prepare menu, holding a maid's UIDragableMajou.
/// </summary>
public class UIMajouContainer : MonoBehaviour
{
}
