using UnityEngine;
using System;
using System.Collections.Generic;

//*************************************************************************
/// <summary>
/// Manage menu loading/unloading and other UI stuff
/// </summary>
//*************************************************************************
public class MenuManager : MonoSingleton<MenuManager> 
{
    /// <summary>
    /// Menu names are appended to this path and loaded through Resources, so prefabs must sit under
    /// a Resources/MenuPrefabs folder.
    /// </summary>
    private const string MENU_PREFABS_FOLDER = "MenuPrefabs/";               // folder of all menu prefabs

    /// <summary>
    /// Twenty menus at MENU_INTERVAL apart span exactly 2000 units, the gap between two layer
    /// bases, so a full layer reaches the next layer's base and never passes it.
    /// </summary>
    private const int MAX_MODAL_COUNT  = 20;                                 // max # of modal menus on the screen
    /// <summary>
    /// Negative values stack newer menus closer to the camera. For example, the third modal menu in
    /// the Top layer sits at z = -2000 + 3 * -100 = -2300.
    /// </summary>
    public  const int MENU_INTERVAL    = -100;                               // distance between 2 modal menus on z-axis
    /// <summary>
    /// Added to the top menu's z, this puts the blocking collider just behind that menu and in
    /// front of the one below it. For example, at -2300 the collider is at -2290, in front of the
    /// menu at -2200.
    /// </summary>
    public  const int MODAL_COLLIDER_DEPTH = 10;                             // default depth of collider for block-input

    private UIRoot          m_stageRoot;                                     // NGUI stage
    private Camera          m_stageCamera;                                   // NGUI stage camera
    private UIPanel         m_topPanel = null;                               // top panel in NGUI stage

    private Transform       m_menuRootTrans;                                 // transform for root of all NGUI menus (new)
    private Transform       m_modalColliderTrans = null;                     // collider transform for block-input
    private Transform       m_fullScreenColliderTrans = null;                // collider transform for block-input

    /// <summary>
    /// Indexed by E_ModalLayer. Each list keeps insertion order, bottom menu first, and its
    /// position decides z depth.
    /// </summary>
    private List<Transform>[]  m_modalMenuTranses;                           // list of all menus that have modal state,
    public  List<Transform>    m_normalModalMenus;
    public  List<Transform>    m_topModalMenus;
    public  List<Transform>    m_systemModalMenus;
    /// <summary>
    /// Base z per layer: Normal, Top, System. A more negative base draws in front.
    /// </summary>
    private int[]              m_layerDepth        = new int[3] { 0, -2000, -4000 };                          // default depth of different modal layers

    #region    ////// properties //////

    public UIRoot StageRoot
    {
        get { return m_stageRoot; }
    }

    public Camera StageCamera
    {
        get { return m_stageCamera; }
    }

    #endregion ////// properties //////

    #region    ////// MonoSingleton function //////

    protected override void OnAwake()
    {
        // create NGUI stage for menus
        GameObject prefabObj   = Resources.Load("MenuPrefabs/CommonStage") as GameObject;
        Transform newStageTrans = (Instantiate(prefabObj) as GameObject).transform;
        newStageTrans.gameObject.name = "CommonStage";
        newStageTrans.parent = CachedTrans;
        m_stageRoot   = newStageTrans.GetComponent<UIRoot>();
        m_stageCamera = newStageTrans.GetComponentInChildren<Camera>();
        m_topPanel = newStageTrans.GetComponentInChildren<UIPanel>();
        
        // Every NGUI input event is also sent to this object, which is how OnPress and OnClick
        // below receive every press and click.
        UICamera.genericEventHandler = gameObject;

        // create NGUI stuffs for menus
        GameObject menuRoot = new GameObject("Menus");
        m_menuRootTrans = menuRoot.transform;
        m_menuRootTrans.parent = newStageTrans;
        m_menuRootTrans.localScale = Vector3.one;
        m_menuRootTrans.gameObject.layer = newStageTrans.gameObject.layer;
        
        // init modal menus
        m_modalMenuTranses = new List<Transform>[]
            { new List<Transform>(), new List<Transform>(), new List<Transform>() };
        m_normalModalMenus  = m_modalMenuTranses[(int)E_ModalLayer.Normal];
        m_topModalMenus     = m_modalMenuTranses[(int)E_ModalLayer.Top];
        m_systemModalMenus  = m_modalMenuTranses[(int)E_ModalLayer.System];
    }
      
    #endregion ////// MonoSingleton function //////

    #region    ////// public function //////

    /// <summary>
    ///  Returns a list of menu transforms below the input menu
    /// </summary>
    public List<Transform> GetMenusBelow( Transform menuTrans, E_ModalLayer layer ) 
    {
        // Walks insertion order, not z order. Returns an empty list when the menu is not in the
        // layer, rather than the whole layer.
        List<Transform> results = new List<Transform>();
        List<Transform> modals = m_modalMenuTranses[(int)layer];

        bool isFind = false;
        foreach( Transform trans in modals) {
            if (trans == menuTrans) {
                isFind = true;
                break;
            }
            results.Add(trans);
        }

        return isFind ? results : new List<Transform>();
    }

    /// <summary>
    /// Returns the menu directly beneath menuTrans. Returns null when menuTrans is the bottom menu,
    /// and the last menu in sort order when menuTrans is not in the layer.
    /// </summary>
    public Transform GetMenuBelow(Transform menuTrans, E_ModalLayer layer)
    {
        Transform ret = null;
        var menus = new List<Transform>(m_modalMenuTranses[(int)layer]);
        // Sorts descending by z, so the bottom, least negative menu comes first.
        menus.Sort(delegate(Transform x, Transform y) { return (int)(y.localPosition.z - x.localPosition.z); });

        foreach (var trans in menus)
        {
            if (trans == menuTrans)
            {
                break;
            }
            ret = trans;
        }

        return ret;
    }

    public Transform GetTopFullScreenMenu(E_ModalLayer layer)
    {
        Transform ret = null;
        var menus = new List<Transform>(m_modalMenuTranses[(int)layer]);
        // Sorts ascending by z, so the frontmost menu is checked first. Returns null when the
        // layer has no full-screen menu.
        menus.Sort(delegate(Transform x, Transform y) { return (int)(x.localPosition.z - y.localPosition.z); });

        foreach (var trans in menus)
        {
            // Every modal menu must carry a MenuRootController with a MenuBase, or this throws.
            if (trans.GetComponent<MenuRootController>().MenuBase.IsFullScreen)
            {
                ret = trans;
                break;
            }
        }

        return ret;
    }

    /// <summary>
    /// Returns a list of menu transforms below the input menu to the first full-screen menu
    /// </summary>
    public List<Transform> GetMenusBelowUntilFullScreen(Transform menuTrans, E_ModalLayer layer)
    {
        List<Transform> results = new List<Transform>();
        var menus = new List<Transform>(m_modalMenuTranses[(int)layer]);
        // Frontmost first. The result starts just under menuTrans and includes the first
        // full-screen menu found. It is empty when menuTrans is absent.
        menus.Sort(delegate(Transform x, Transform y) { return (int)(x.localPosition.z - y.localPosition.z); });

        bool isFind = false;
        foreach (Transform trans in menus)
        {
            if (trans == menuTrans)
            {
                isFind = true;
            }
            else if (isFind)
            {
                results.Add(trans);
                MenuRootController ctrl = trans.GetComponent<MenuRootController>();
                if (ctrl.MenuBase.IsFullScreen)
                {
                    break;
                }
            }
        }

        return results;
    }

    /// <summary>
    /// Load a menu prefab to UI stage by name. 
    ///
    /// @param menuName   name of the prefab file. It should be put in Resources/MenuPrefabs
    /// @return transform of loaded menu
    /// </summary>
    public Transform LoadMenu( string menuName, bool isModal, E_ModalLayer layer )
    {
        // The cap is checked before loading, so nothing is instantiated when the layer is full.
        if( isModal && m_modalMenuTranses[(int)layer].Count >= MAX_MODAL_COUNT ) {
            Debug.LogError("Cannot show more than " + MAX_MODAL_COUNT + " modal menus simultaneously.");
            return null;
        }

        GameObject prefabObj = Resources.Load(MENU_PREFABS_FOLDER + menuName, typeof(GameObject)) as GameObject;
        if(prefabObj == null) {
            Debug.LogError("Menu prefab not found: " + menuName);
            return null;
        }

        return InstantiateMenuPrefab(prefabObj, isModal, layer);
    }

    /// <summary>
    /// Load a menu prefab to NGUI stage by GameObject
    /// </summary>
    public Transform LoadMenu( GameObject menuPrefab, bool isModal, E_ModalLayer layer )
    {
        if( isModal && m_modalMenuTranses[(int)layer].Count >= MAX_MODAL_COUNT ) {
            Debug.LogError("Cannot show more than " + MAX_MODAL_COUNT + " modal menus simultaneously.");
            return null;
        }

        if(menuPrefab == null) {
            Debug.LogError("Menu prefab is null");
            return null;
        }

        return InstantiateMenuPrefab(menuPrefab, isModal, layer);
    }

    /// <summary>
    /// Show a loaded menu on NGUI stage
    /// </summary>
    public void ShowMenu( Transform menuTrans, bool isModal, E_ModalLayer layer )
    {
        // Modal menus are appended again here; one still registered is taken out first, so it
        // is listed once, on top.
        menuTrans.gameObject.SetActive(true);

        if( isModal ) {
            RemoveModalMenu(menuTrans);
            AddModalMenu(menuTrans, (int)layer);

            // Child panels are re-enabled so a menu hidden earlier draws again.
            var components = menuTrans.GetComponentsInChildren<UIPanel>();

            for( int i = 0; i < components.Length; ++i )
            {
                components[i].enabled = true;
            }
        }
        else {
            SetDepth(menuTrans, m_layerDepth[(int)layer]);
        }
    }

    /// <summary>
    /// Hide a menu on NGUI stage. 
    /// Try UnloadMenu() to destroy the menu game object.
    /// </summary>
    public void HideMenu( Transform menuTrans )
    {
        // Unregistering first restacks the remaining menus and moves the collider before this menu
        // disappears.
        RemoveModalMenu(menuTrans);
        menuTrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unload a menu from NGUI stage.
    /// This function should be only called when you are sure the menu will not be used later.
    /// </summary>
    public void UnloadMenu( Transform menuTrans )
    {
        RemoveModalMenu(menuTrans);
        Destroy(menuTrans.gameObject);
    }

    /// <summary>
    /// Unload all menus from NGUI stage.
    /// This function should be only called when you are sure the menu will not be used later.
    /// </summary>
    public void UnloadAllMenus()
    {
        // Menus are gathered before any are unloaded, so Unload handlers that call back into
        // RemoveModalMenu find the lists already cleared.
        int count = (int)(E_ModalLayer.System) + 1;
        List<Transform> allMenus = new List<Transform>();
        for (int i = 0; i < count; ++i)
        {
            for(int j = 0; j < m_modalMenuTranses[i].Count; j++)
            {
                Transform trans = m_modalMenuTranses[i][j];
                if( trans != null ) {
                    allMenus.Add(trans);
                }
            }
            m_modalMenuTranses[i].Clear();
        }
        
        foreach( Transform trans in allMenus ) {
            trans.SendMessage("Unload", SendMessageOptions.DontRequireReceiver);
        }

        // With no modal menus left, the collider falls back to Normal base plus
        // MODAL_COLLIDER_DEPTH.
        UpdateModalColliderDepth();
    }
    #endregion ////// public function //////

    #region    ////// private function //////

    /// <summary>
    /// Instantiate a prefab and attach it to NGUI stage. 
    /// This func will remove outer parent if the prefab is created with NGUI editor.
    /// </summary>
    private Transform InstantiateMenuPrefab( GameObject menuPrefab, bool isModal, E_ModalLayer layer)
    {
        if (menuPrefab == null) { return null; } 

        string name = menuPrefab.name;
        Transform tempTrans     = menuPrefab.transform;

        // Remove outer parent which exists when prefab is created with NGUI editor
        Transform menuRootTrans = GetMenuRoot(tempTrans);
        if( menuRootTrans == null ) {
            Debug.LogError("Invalid menu prefab: " + name);
            return null;
        }

        // Only the inner menu root is cloned, not the editor camera wrapper. The clone keeps the
        // prefab's name.
        Transform newTrans = (Instantiate(menuRootTrans.gameObject) as GameObject).transform;
        newTrans.gameObject.name = name;
        newTrans.parent      = m_menuRootTrans;
        newTrans.localPosition = Vector3.zero;
        newTrans.localRotation = Quaternion.identity;
        newTrans.localScale    = Vector3.one;

        if( isModal ) {
            AddModalMenu(newTrans, (int)layer);
        } 
        else {
            // default value of depth in NGUI panel is zero. If depth of panels are all zero, the panel depth
            // will be sorted by hierarchy. In this case, we have to set dpeth manually to give it higher priority.
            SetDepth(newTrans, m_layerDepth[(int)layer]);
        }

        return newTrans;
    }

    /// <summary>
    /// Menus above the removed one drop down one slot so the z values stay contiguous. For example,
    /// removing slot 1 of 3 moves the old slot 2 from -300 to -200 in the Normal layer.
    /// </summary>
    private void RemoveModalMenu( Transform menuTrans )
    {
        bool isFound = false;
        int count = (int)(E_ModalLayer.System) + 1;
        for (int i = 0; i < count; ++i)
        {
            int index = m_modalMenuTranses[i].IndexOf(menuTrans);

            if (index >= 0)
            {
                m_modalMenuTranses[i].RemoveAt(index);
                isFound = true;

                // update z position of the rest
                for (int j = index; j < m_modalMenuTranses[i].Count; ++j)
                {
                    SetDepth(m_modalMenuTranses[i][j], m_layerDepth[i] + MENU_INTERVAL * (j + 1));
                }
            }
        }

        if( isFound ) {
            UpdateModalColliderDepth();
        }
    }

    /// <summary>
    /// Only the highest non-empty layer matters, because its menus lie in front of every lower
    /// layer.
    /// </summary>
    private void UpdateModalColliderDepth()
    {
        // find highest modal layer
        int index = 0;
        int count = (int)(E_ModalLayer.System) + 1;
        for (int i = count - 1; i >= 0; --i)
        {
            if (m_modalMenuTranses[i].Count > 0)
            {
                index = i;
                break;
            }
        }

        // if m_modalColliderTrans exists, set its depth to be the lasest one
        if( m_modalColliderTrans != null ) {
            SetDepth(m_modalColliderTrans, 
                m_layerDepth[index] + MENU_INTERVAL * m_modalMenuTranses[index].Count + MODAL_COLLIDER_DEPTH);
        }
    }

    private void AddModalMenu(Transform menuTrans, int layer)
    {
        m_modalMenuTranses[layer].Add(menuTrans);

        // add collider to block menus which is under this menu
        float currZpos = m_layerDepth[layer] + MENU_INTERVAL * m_modalMenuTranses[layer].Count;
        SetDepth(menuTrans, currZpos);

        // shouldn't return if m_modalColliderTrans is not null, because we need to update depth of collider
        if( m_modalColliderTrans == null ) {
            CreateModalCollider();
        }
        UpdateModalColliderDepth();
    }
    
    /// <summary>
    /// Prefab layouts are tried in this order: Camera/MenuRoot, the prefab itself when there is no
    /// Camera child, the first child of Camera, and then the first sibling not named Camera. It
    /// returns null when none applies.
    /// </summary>
    private static Transform GetMenuRoot(Transform menuPrefabTrans)
    {
        Transform menuRootTrans = menuPrefabTrans.Find("Camera/MenuRoot");
        if (menuRootTrans != null) { return menuRootTrans; }

        Transform menuCameraTrans = menuPrefabTrans.Find("Camera");
        if (menuCameraTrans == null) { return menuPrefabTrans; }

        if (menuCameraTrans.childCount > 0)
        {
            menuRootTrans = menuCameraTrans.GetChild(0);
            return menuRootTrans;
        }

        int count = menuPrefabTrans.childCount;
        for (int i = 0; i < count; ++i)
        {
            Transform child = menuPrefabTrans.GetChild(i);
            if (child.name != "Camera")
            {
                menuRootTrans = child;
                return menuRootTrans;
            }
        }

        return null;
    }

    /// <summary>
    /// create a collider which has same size as menu stage.
    /// </summary>
    private void CreateModalCollider()
    {
        m_modalColliderTrans = CreateFullScreenCollider(m_menuRootTrans);
    }

    /// <summary>
    /// create a full screen collider
    /// </summary>
    public Transform CreateFullScreenCollider( Transform parentTrans )
    {
        // One inactive template is built lazily and cloned for each caller. The template is always
        // parented to the menu root, whatever parent is passed in.
        if (m_fullScreenColliderTrans == null)
        {
            GameObject go = new GameObject("ModalCollider");
            Transform newTrans = go.transform;
            newTrans.parent = m_menuRootTrans;
            newTrans.localPosition = Vector3.zero;
            newTrans.localRotation = Quaternion.identity;
            newTrans.localScale    = Vector3.one;
            newTrans.gameObject.layer = m_menuRootTrans.gameObject.layer;

            BoxCollider boxCollider = go.AddComponent(typeof(BoxCollider)) as BoxCollider;
            boxCollider.isTrigger   = true;
            boxCollider.center      = Vector3.zero;
            // Zero depth and a unit size. UIStretch then scales it to the full screen through the
            // stage camera.
            boxCollider.size        = new Vector3(1.0f, 1.0f, 0.0f);

            UIStretch stretch = go.AddComponent<UIStretch>();
            stretch.uiCamera  = MenuManager.ins.StageCamera;
            stretch.style     = UIStretch.Style.Both;
            stretch.disableInFixedRatio = false;

            m_fullScreenColliderTrans = newTrans;
            m_fullScreenColliderTrans.gameObject.SetActive(false);
        }

        // The template stays inactive, so only the returned copies receive input.
        Transform copy = Instantiate(m_fullScreenColliderTrans) as Transform;
        copy.parent   = parentTrans;
        copy.localPosition = Vector3.zero;
        copy.localRotation = Quaternion.identity;
        copy.localScale    = Vector3.one;
        copy.gameObject.layer = parentTrans.gameObject.layer;
        copy.gameObject.SetActive(true);

        return copy;
    }
    #endregion

    #region    ////// supplementation function //////

    // Transforms the point from the NGUI MenuStage to GUI
    public Vector3 TransformFromNGUIToGUI(Vector3 point)
    {
        Vector3 ret = StageCamera.WorldToScreenPoint(StageRoot.transform.localToWorldMatrix * point);
        // GUI space has its origin at the top-left, so y is flipped from screen space.
        ret.y = Screen.height - ret.y;
        return ret;
    }

    /// <summary>
    /// Add click animation
    /// </summary>
    private void OnPress(bool isPressed)
    {
        // The animation plays on release only, not on press.
        if (isPressed) { return; }

        Vector3 point = StageRoot.transform.worldToLocalMatrix * UICamera.lastHit.point;
        // Pulls the effect slightly toward the camera so it draws over the touched widget.
        point.z = -1.0f;

        GameObject clickAnimPrefab = Resources.Load("Prefabs/ClickAnim") as GameObject;
        Transform newTrans = MonoUtil.CreatePrefab(clickAnimPrefab, "ClickAnim", m_topPanel.cachedTransform, point);

        newTrans.GetComponent<UIAnimController>().Play(delegate()
            { 
                Destroy(newTrans.gameObject);
            }
        );
    }

    private Rect[] m_rects = new Rect[]
    {
        new Rect( 380, 220, 100, 100 ),
        new Rect( 280, 220, 100, 100 ),
        new Rect( 380, 220, 100, 100 ),
        new Rect( 280, 220, 100, 100 ),
        new Rect( 280, 220, 100, 100 ),
        new Rect( 380, 220, 100, 100 ),
        new Rect( 280, 220, 100, 100 ),
        new Rect( 280, 220, 100, 100 ),
        new Rect( 280, 220, 100, 100 ),
        new Rect( 380, 88, 100, 100 ),
        new Rect( 280, 88, 100, 100 ),
        new Rect( 380, 88, 100, 100 ),
        new Rect( 280, 88, 100, 100 ),
        new Rect( 280, 88, 100, 100 ),
        new Rect( 380, 88, 100, 100 ),
        new Rect( 280, 88, 100, 100 ),
        new Rect( 280, 88, 100, 100 ),
        new Rect( 280, 88, 100, 100 ),
    };

    public int m_rectIdx = 0;
    /// <summary>
    /// Each click inside the expected rect advances the index, and any other click resets it to
    /// zero. Completing every rect toggles SHOW_CHEAT.
    /// </summary>
    private void OnClick()
    {
        Vector3 pos = StageRoot.transform.worldToLocalMatrix * UICamera.lastHit.point;
        pos.z = 0;
        if (m_rectIdx < m_rects.Length)
        {
            if (m_rects[m_rectIdx].Contains(pos))
            {
                m_rectIdx++;
                if (m_rectIdx >= m_rects.Length)
                {
                    m_rectIdx = 0;
                    Singleton<GameDefine>.ins.SHOW_CHEAT = !Singleton<GameDefine>.ins.SHOW_CHEAT;
                }
            }
            else
            {
                m_rectIdx = 0;
            }
        }
    }


    private static void SetDepth( Transform trans, float depth ) 
    {
        // Only z changes. This keeps the layout while changing draw order.
        trans.localPosition = new Vector3(trans.localPosition.x, trans.localPosition.y, depth);
    }

    #endregion    ////// supplementation function //////
}
