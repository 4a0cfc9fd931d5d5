using UnityEngine;

/// <summary>
/// One avatar on the create-role stage. It stands in one of the four slots; the avatar in slot 1
/// is the lit, selected one.
/// </summary>
public class RoleController : MonoBehaviour
{
    private int m_posIndex;

    public int CurrentPosIndex
    {
        get { return m_posIndex; }
        set { m_posIndex = value; }
    }

    /// <summary>
    /// A selected avatar stands out larger than the others.
    /// </summary>
    public void DoSelect(bool selected)
    {
        transform.localScale = selected ? new Vector3(1.2f, 1.2f, 1f) : Vector3.one;
    }

    /// <summary>
    /// A dark avatar is drawn in gray.
    /// </summary>
    public void LightOrDark(bool light)
    {
        foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true)) {
            w.color = light ? Color.white : Color.gray;
        }
    }
}
