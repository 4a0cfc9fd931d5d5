using UnityEngine;

//*************************************************************************
/// <summary>
/// Root controller on a menu prefab (UIMenuX by convention). MenuBase links itself here when it
/// loads the prefab; Hide and Unload go back through it, so a menu's overrides apply.
/// MenuManager.UnloadAllMenus sends the "Unload" message here.
/// </summary>
//*************************************************************************
public class MenuRootController : MonoBehaviour
{
    public IMenuInterface MenuBase { get; set; }

    public void Hide()
    {
        MenuBase.Hide();
    }

    public void Unload()
    {
        MenuBase.Unload();
    }
}
