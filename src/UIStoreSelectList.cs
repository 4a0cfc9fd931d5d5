using UnityEngine;

public class UIStoreSelectList : MonoBehaviour {

    public GameObject Tager;

    private UIMenuStore m_storeCtrl;

    public int IndexID = -1;

    private void Awake()
    {
        // Tager must carry a UIMenuStore; otherwise m_storeCtrl stays null and every click throws.
        m_storeCtrl = Tager.GetComponent<UIMenuStore>();
    }

	void OnClick()
	{
        m_storeCtrl.SelectID = IndexID;
	}
}
