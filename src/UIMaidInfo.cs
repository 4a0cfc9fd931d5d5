using UnityEngine;

/// <summary>
/// A maid's card with its info panel.
/// </summary>
public class UIMaidInfo : MonoBehaviour
{
    public Transform m_maidInfoTrans;

    public virtual void ShowContents()
    {
        m_maidInfoTrans.gameObject.SetActive(true);
    }
}
