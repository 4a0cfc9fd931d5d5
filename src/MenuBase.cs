using UnityEngine;

//*************************************************************************
/// <summary>
/// Base of every menu, reached as Singleton<MenuX>.ins. Show loads the prefab
/// "MenuPrefabs/" + MenuName through MenuManager on first use and shows it again after Hide;
/// Unload destroys it. Modal menus stack in the layer set by SetLayer (Normal by default).
/// </summary>
//*************************************************************************
public class MenuBase<T> : Singleton<T>, IMenuInterface where T : new()
{
    private MenuRootController m_controller = null;
    private E_ModalLayer m_layer = E_ModalLayer.Normal;
    private Transform m_blockTrans = null;                                  // collider that blocks this menu's input
    protected System.Action m_onUnload = null;                              // run once when the menu unloads

    public string MenuName
    {
        get { return typeof(T).Name; }
    }

    public MenuRootController Controller
    {
        get { return m_controller; }
        set { m_controller = value; }
    }

    public virtual bool IsFullScreen
    {
        get { return true; }
    }

    public bool IsShown
    {
        get { return m_controller != null && m_controller.gameObject.activeSelf; }
    }

    /// <summary>
    /// Loads the menu when it is not loaded, else shows it again if hidden; a shown menu stays as it
    /// is. Nothing is loaded when the layer already holds its maximum of modal menus.
    /// </summary>
    public void Show(bool isModal)
    {
        if( m_controller == null ) {
            Transform trans = MonoSingleton<MenuManager>.ins.LoadMenu(MenuName, isModal, m_layer);
            if( trans != null ) {
                m_controller = trans.GetComponent<MenuRootController>();
                m_controller.MenuBase = this;
            }
        }
        else if( !IsShown ) {
            MonoSingleton<MenuManager>.ins.ShowMenu(m_controller.transform, isModal, m_layer);
        }
    }

    public virtual void Hide()
    {
        if( IsShown ) {
            MonoSingleton<MenuManager>.ins.HideMenu(m_controller.transform);
        }
    }

    /// <summary>
    /// Unloads the menu, then runs m_onUnload once (the close callback a menu's Show may keep there).
    /// </summary>
    public virtual void Unload()
    {
        if( m_controller != null ) {
            MonoSingleton<MenuManager>.ins.UnloadMenu(m_controller.transform);
            m_controller = null;
        }
        System.Action onUnload = m_onUnload;
        m_onUnload = null;
        if( onUnload != null ) {
            onUnload();
        }
    }

    public virtual void FadeIn()
    {
    }

    public virtual void FadeOut()
    {
    }

    public void SetLayer(E_ModalLayer layer)
    {
        m_layer = layer;
    }

    /// <summary>
    /// Puts a full-screen collider just in front of this menu, so its buttons take no touch
    /// until OpenInput.
    /// </summary>
    public void BlockInput()
    {
        if( m_blockTrans == null ) {
            m_blockTrans = MonoSingleton<MenuManager>.ins.CreateFullScreenCollider(m_controller.transform);
            m_blockTrans.localPosition = new Vector3(0, 0, -MenuManager.MODAL_COLLIDER_DEPTH);
        }
        m_blockTrans.gameObject.SetActive(true);
    }

    public void OpenInput()
    {
        if( m_blockTrans != null ) {
            m_blockTrans.gameObject.SetActive(false);
        }
    }
}
