/*
 * Initialize resets the step and hides both areas, then the Layout coroutine waits the delay and
 * sets the NPC picture, bubble, text and areas from the TutorialCommandData. Each tap handler ends
 * the step through End, which runs onClick only after Layout has finished. For DragAndDrop, a
 * press on the click area must come first, and onPress reports true and then false around onDrag.
 */
using UnityEngine;
using System;
using System.Collections;

//*********************************************************************
//  controller of MenuCommonTutorial: lays out the step once its delay has passed. ClickScreen and
//  Highlight take a tap anywhere, ClickArea a tap on m_clickArea; DragAndDrop presses on
//  m_clickArea and drags and drops on m_dropArea. The step's onClick runs once, at its end
//*********************************************************************
public class UIMenuCommonTutorial : MenuRootController
{
    public UITexture m_picture;
    public UISprite m_bubble;
    public UILabel m_lbText;
    public GameObject m_clickArea;
    public GameObject m_dropArea;

    private TutorialCommandData m_data;
    private Action m_onClick;
    private Action<bool> m_onPress;
    private Action m_onDrag;
    /// <summary>
    /// False until Layout has finished, so End ignores a tap made during the delay.
    /// </summary>
    private bool m_ready = false;
    /// <summary>
    /// Set once a press on the click area has been reported; OnDropArea ignores a drop until then.
    /// </summary>
    private bool m_pressed = false;

    /// <summary>
    /// Every per-step field is reset, so a reused menu keeps nothing from its last step; the plain
    /// assignments to onClick replace any handler bound by an earlier call.
    /// </summary>
    public void Initialize(TutorialCommandData data, Action onClick, Action<bool> onPress, Action onDrag, float delay)
    {
        m_data = data;
        m_onClick = onClick;
        m_onPress = onPress;
        m_onDrag = onDrag;
        m_ready = false;
        m_pressed = false;
        m_lbText.text = string.Empty;
        m_clickArea.SetActive(false);
        m_dropArea.SetActive(false);
        UIEventListener.Get(m_clickArea).onClick = go => OnClickArea();
        UIEventListener.Get(m_dropArea).onClick = go => OnDropArea();
        StartCoroutine(Layout(delay));
    }

    IEnumerator Layout(float delay)
    {
        yield return new WaitForSeconds(delay);
        UINPCIcon512.SetTexture(m_picture, m_data.m_picture);
        m_picture.transform.localPosition = m_data.m_picturePos;
        m_picture.transform.localScale = m_data.m_pictureScl;
        m_bubble.transform.localPosition = m_data.m_bubblePos;
        m_bubble.transform.localScale = m_data.m_bubbleScl;
        m_lbText.lineWidth = m_data.m_textLength;
        m_lbText.text = m_data.m_text;
        m_clickArea.transform.localPosition = m_data.m_clickAreaPos;
        m_clickArea.transform.localScale = m_data.m_clickAreaScl;
        // ClickScreen and Highlight steps leave the click area hidden and are ended by OnClick
        // instead.
        m_clickArea.SetActive(m_data.m_type == E_TutorialType.ClickArea || m_data.m_type == E_TutorialType.DragAndDrop);
        m_dropArea.transform.localPosition = m_data.m_dropAreaPos;
        m_dropArea.transform.localScale = m_data.m_dropAreaScl;
        m_dropArea.SetActive(m_data.m_type == E_TutorialType.DragAndDrop);
        // Set last, so no tap can end the step while the layout is half done.
        m_ready = true;
    }

    void OnClick()
    {
        if (m_data.m_type == E_TutorialType.ClickScreen || m_data.m_type == E_TutorialType.Highlight)
        {
            End();
        }
    }

    void OnClickArea()
    {
        // A ClickArea step ends here; for other types the tap is taken as the start of a drag, and
        // only once the layout is shown.
        if (m_data.m_type == E_TutorialType.ClickArea)
        {
            End();
        }
        else if (m_ready)
        {
            m_pressed = true;
            if (m_onPress != null)
            {
                m_onPress(true);
            }
        }
    }

    /// <summary>
    /// The icon pressed on m_clickArea is dragged here and let go.
    /// </summary>
    void OnDropArea()
    {
        if (!m_pressed)
        {
            return;
        }
        if (m_onDrag != null)
        {
            m_onDrag();
        }
        // The press is reported as released before End runs onClick.
        if (m_onPress != null)
        {
            m_onPress(false);
        }
        End();
    }

    void End()
    {
        // onClick is cleared before it is called, so a second tap or drop after the end does
        // nothing, and the callback itself may start a new step.
        if (!m_ready || m_onClick == null)
        {
            return;
        }
        Action action = m_onClick;
        m_onClick = null;
        action();
    }
}
