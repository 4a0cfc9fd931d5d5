/*
 * Base for tutorial steps run as a coroutine on a GameObject. Awake marks the manager as in a
 * tutorial. Start runs either the guide or the recall coroutine, chosen by m_isRecall.
 * OnTutorialEnd clears the state again. m_isRecall and m_onEnd must be set before Start runs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public abstract class TutorialBehaviour : MonoBehaviour
{
	public bool m_isRecall = false;
	public Action m_onEnd;

	protected abstract IEnumerator GuideProcess();

	protected virtual void Awake()
	{
		// Records the concrete subclass name, which CurTutorialName returns while the tutorial
		// runs.
		Singleton<TutorialManager>.ins.SetTutorialState(true, GetType().Name);
	}

	protected virtual void Start()
	{
		if (m_isRecall) {
			StartCoroutine(RecallProcess());
		} else {
			StartCoroutine(GuideProcess());
		}
	}

	protected virtual void OnTutorialEnd()
	{
		if (m_isRecall) {
			Singleton<TutorialManager>.ins.SetTutorialState(false);
			if (m_onEnd != null) {
				m_onEnd();
			}
			Destroy(gameObject);
			return;
		}

		Singleton<TutorialManager>.ins.SetTutorialState(false);
		// Unlike the recall branch, this path leaves the GameObject alive and advances
		// BeginnerGuideManager.
		BeginnerGuideManager.Instance().NextState();
		if (m_onEnd != null) {
			m_onEnd();
		}
	}

	protected virtual IEnumerator RecallProcess()
	{
		// By default a recall skips every step and ends at once.
		OnTutorialEnd();
		yield break;
	}
}
