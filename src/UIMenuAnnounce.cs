/*
 * Unloads the announcement menu when its close button is clicked.
 */
using UnityEngine;

public class UIMenuAnnounce : MenuRootController
{

	void OnButtonClickClose(GameObject go)
	{
		Unload();
	}

}
