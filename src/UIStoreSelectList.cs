using UnityEngine;

public class UIStoreSelectList : MonoBehaviour {

    public GameObject Tager;

    private UIMenuStore MenuStore;

    public int IndexID = -1;

    private void Awake()
    {
        // Tager must carry a UIMenuStore; otherwise MenuStore stays null and every click throws.
        MenuStore = Tager.GetComponent<UIMenuStore>();
    }

	void OnClick()
	{
        MenuStore.SelectID = IndexID;
	}
}
