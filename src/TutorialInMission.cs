/*
 * Ends an in-mission tutorial by clearing tutorial state, calling m_onEnd and destroying the
 * object.
 */
using UnityEngine;

public abstract class TutorialInMission : TutorialBehaviour
{
	protected override void OnTutorialEnd()
	{
		Singleton<TutorialManager>.ins.SetTutorialState(false);
		if (m_onEnd != null) {
			m_onEnd();
		}
		Destroy(gameObject);
	}
}
