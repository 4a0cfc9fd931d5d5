using UnityEngine;

/// <summary>
/// Base of a panel inside a menu (the alchemy panels, the announcer, the name creater): Show and
/// Hide switch its object on and off, ChangeZValue moves it in depth.
/// </summary>
public class BasePanelController : MonoBehaviour
{
    protected Transform mCachedTrans;

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    public virtual void ChangeZValue(float z_value)
    {
        Vector3 localPos = mCachedTrans.localPosition;
        localPos.z = z_value;
        mCachedTrans.localPosition = localPos;
    }
}
