using UnityEngine;

/// <summary>
/// One page of a tab group: the page shows while it is checked.
/// </summary>
public class UITabPage : MonoBehaviour
{
    private bool m_isChecked;

    public bool isChecked
    {
        get { return m_isChecked; }
        set
        {
            m_isChecked = value;
            gameObject.SetActive(value);
        }
    }
}
