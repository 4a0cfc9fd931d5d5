/*
 * Loads a named prefab through CKResCache and creates it under m_dynUIRoot, showing a loading
 * sprite while it loads. A null result shows the retry button instead. OnRetry starts the load
 * again and OnOK unloads the menu.
 */
using UnityEngine;

//*********************************************************************
//  controller of MenuDynamicMessage
//*********************************************************************
public class UIMenuDynamicMessage : MenuRootController
{
    public Transform m_dynUIRoot;
    public Transform m_btnRetryTrans;
    public UISprite m_spLoading;
    string m_prefabName;
        

    public void Initialize( string prefabName )
    {
        m_prefabName = prefabName;
        StartLoading();
    }

    void StartLoading()
    {
        m_spLoading.gameObject.SetActive( true );
        m_btnRetryTrans.gameObject.SetActive( false );
        
        // Every load, first or retried, starts from the loading state, and the callback hides the
        // sprite whatever the result.
        Singleton<CKResCache>.ins.LoadDynUI(m_prefabName, delegate(CKResMgr.CKRes res) {
            m_spLoading.gameObject.SetActive( false );
            if ( res.m_obj == null )
            {
                m_btnRetryTrans.gameObject.SetActive( true );
            }
            else
            {
                GameObject prefabObj = res.m_obj as GameObject;
                MonoUtil.CreatePrefab(prefabObj, m_prefabName, m_dynUIRoot);
            }
        });
    }

    void OnRetry()
    {
        StartLoading();
    }

    void OnOK()
    {
        Unload();
    }
}
