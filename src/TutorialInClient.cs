/*
 * Ends a client-side tutorial by clearing the tutorial state, reporting m_id through m_onEndWithID
 * and destroying the object.
 */
using UnityEngine;
using System;

public abstract class TutorialInClient : TutorialBehaviour
{
	public int m_id;
	public Action<int> m_onEndWithID;

	protected override void OnTutorialEnd()
	{
		Singleton<TutorialManager>.ins.SetTutorialState(false);
		if (m_onEndWithID != null) {
			m_onEndWithID(m_id);
		}
		Destroy(gameObject);
	}
}
