/*
 * Scrolls broadcast texts right to left across a strip 960 wide. Initialize starts at the first
 * entry, StartBusyText sizes the run from the label width, and DoBusyTextOnce tweens one pass. The
 * tween-finished handler repeats the pass up to the entry's repeat count, then waits that entry's
 * interval before starting the next one. Separately, a coroutine asks MenuBusyText to refresh
 * every 300 seconds, and a one-second poll fades the panel out while battle, plot or maid card
 * menus or the tutorial are showing.
 */
using System.Collections;
using System.Collections.Generic;

using Extension;

using UnityEngine;

public class UIMenuBusyText : MenuRootController
{
    /// <summary>
    /// Per-unit travel time in milliseconds, used by the duration formula in StartBusyText.
    /// </summary>
    private const int m_timePerChar = 200;
    private const int m_refreshInterval = 300;

    public UILabel m_lab;
    public UISprite m_spBG;
	
	private TweenPosition m_tweenPos;

    private Vector2 m_clipSize;

    private RequestGetBroadcastResp[] m_busyTexts;
    private int m_currentBusyTextIndex;
    private RequestGetBroadcastResp m_currentBusyText;
    private int m_currentTime;

    private float m_beginX;
    private float m_endX;
    private float m_duration;

    private UIPanel m_panel;

    private void Awake()
    {
        m_clipSize = new Vector2(960f, 20f);

        // At -1 the finish handler stops instead of moving to a next entry.
        m_currentBusyTextIndex = -1;

        m_panel = transform.GetChild(0).GetComponent<UIPanel>();
    }

    public void Initialize(RequestGetBroadcastResp[] busy_texts)
    {
        m_beginX = m_clipSize.x / 2;

        m_busyTexts = busy_texts;
        m_currentBusyTextIndex = 0;
        // Needs a non-empty array; MenuBusyText calls this only when the content has entries.
        m_currentBusyText = m_busyTexts[m_currentBusyTextIndex];

        StartCoroutine(LoopRefreshAccordingFixedInterval());

        StartBusyText();

        InvokeRepeating("CheckShowOrHide", 1f, 1f);
    }

    private void CheckShowOrHide()
    {
        if (Singleton<MenuBattle>.ins.IsShown ||
            Singleton<MenuBattlePrepare>.ins.IsShown ||
            Singleton<MenuBattlePrepareLadder>.ins.IsShown ||
            Singleton<MenuMaidCard>.ins.IsShown ||
            Singleton<MenuPlot>.ins.IsShown ||
            Singleton<TutorialManager>.ins.IsInTutorial
            )
        {
            if (m_panel.alpha == 1)
            {
                TweenAlpha.Begin(m_panel.cachedGameObject, 0.3f, 0);
            }
        }
        else
        {
            if (m_panel.alpha == 0)
            {
                TweenAlpha.Begin(m_panel.cachedGameObject, 0.3f, 1);
            }
        }
    }

    private void StartBusyText()
    {
        if (!m_spBG.enabled)
        {
            m_spBG.enabled = true;
        }

        m_lab.text = m_currentBusyText.Content;

        Vector2 lab_size = m_lab.ActualSize();

        m_endX = -(m_clipSize.x / 2 + lab_size.x);
        // Example: label width 540 at scale 1 gives 200 * 1500 = 300000, divided by 1 and then by
        // 1000, giving 300 seconds; integer division drops any remainder.
        m_duration = (int)(m_timePerChar * (lab_size.x + m_clipSize.x)) / (int)m_lab.transform.localScale.x / 1000;//floor the last 3 chars.

        // Counts passes of the current entry, starting with the first.
        m_currentTime = 1;

        DoBusyTextOnce();
    }

    private IEnumerator DelayStartBusyText(int delay_time)
    {
        yield return new WaitForSeconds(delay_time);
        StartBusyText();
    }

    private void DoBusyTextOnce()
    {
        GameObject go_lab = m_lab.gameObject;
        Transform t_lab = go_lab.transform;
        Vector3 act_pos = t_lab.localPosition;
        act_pos.x = m_beginX;
        t_lab.localPosition = act_pos;

        Vector3 end_pos = act_pos;
        end_pos.x = m_endX;

        m_tweenPos = TweenPosition.Begin(m_lab.gameObject, m_duration, end_pos);
        // The check keeps the completion handler from being attached a second time when the same
        // tweener is reused.
        if (m_tweenPos.onFinished == null)
        {
            m_tweenPos.onFinished = OnTweenPosComplete;
        }
    }

    private void OnTweenPosComplete(UITweener tweener)
    {
        if (m_currentTime < 1)
            return;

        // Example: repeat 3 runs passes with m_currentTime at 1, 2 and 3 before the entry is
        // finished; after the last entry the ticker stops with its background hidden.
        if (m_currentTime > 0 && m_currentTime == m_currentBusyText.repeat)//finished.
        {
            m_spBG.enabled = false;

            if (m_currentBusyTextIndex < 0 || m_currentBusyTextIndex == m_busyTexts.Length - 1)// start or end
                return;

            m_currentBusyTextIndex++;

            m_currentBusyText = m_busyTexts[m_currentBusyTextIndex];

            // The next entry's interval, in seconds, delays its first pass.
            StartCoroutine(DelayStartBusyText(m_currentBusyText.interval));
        }
        else//repeat.
        {
            m_currentTime++;
            DoBusyTextOnce();
        }
    }

    private IEnumerator LoopRefreshAccordingFixedInterval()
    {
        while (true)
        {
            yield return new WaitForSeconds(m_refreshInterval);

            Singleton<MenuBusyText>.ins.Refresh();
        }
    }

}
