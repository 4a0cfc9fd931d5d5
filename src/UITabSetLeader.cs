/*
 * Toggles leader marks on the first four team slots and shows or hides the whole tab.
 */
using UnityEngine;

/// <summary>
/// 先頭4マスのリーダー所持マークを表示・非表示するスクリプト
/// </summary>
public class UITabSetLeader : MonoBehaviour {
	public UISetLeader[] m_uiSetLeaders;

	/// <summary>
	/// 先頭0-3までのidを表示
	/// </summary>
	/// <param name="frontTeam">Front team.</param>
	public void Show(long[] frontTeam)
	{
		// Walks four slots, so m_uiSetLeaders needs four entries; slots past frontTeam's end or
		// with an id of zero or less are hidden.
		for(int i = 0;i < 4;i++){
			// 先頭idがセットされていたら
			if(i < frontTeam.Length && frontTeam[i] > 0){
				m_uiSetLeaders[i].m_label.enabled = true;
				m_uiSetLeaders[i].m_sprite.enabled = true;
			}
			else{
				m_uiSetLeaders[i].m_label.enabled = false;
				m_uiSetLeaders[i].m_sprite.enabled = false;
			}
		}
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
