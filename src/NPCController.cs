using UnityEngine;

/// <summary>
/// A plot NPC on the dialogue stage: it enters and leaves, faces right (1) or left (2), and in the
/// Talk state shows its line in its dialogue frame, typed out by the frame's ContentAppear.
/// </summary>
public class NPCController : MonoBehaviour
{
    public UITexture m_photo;
    public UILabel m_lbName;
    public UILabel m_lbContent;     // the dialogue frame's text

    protected int m_id;
    private State<NPCController> m_state = new NPCStateIdle();

    public int NId
    {
        get { return m_id; }
    }

    /// <summary>
    /// Fades in, or fades out and is destroyed when quit is true.
    /// </summary>
    public void AppearOrQuit(bool quit)
    {
        TweenAlpha.Begin(m_photo.gameObject, 0.3f, quit ? 0f : 1f);
        if (quit) {
            Destroy(gameObject, 0.3f);
        }
    }

    public void ChangeToward(int toward)
    {
        m_photo.transform.localScale = new Vector3(toward == 2 ? -1 : 1, 1, 1);
    }

    /// <summary>
    /// The dialogue frame opens to the right of the NPC, or to its left.
    /// </summary>
    public void ChangeContentDirection(bool right)
    {
        m_lbContent.transform.localPosition = new Vector3(right ? 150 : -150, 200, 0);
    }

    public void ChangeState(NPCState state)
    {
        m_state.Exit(this);
        m_state = state == NPCState.Talk ? (State<NPCController>)new NPCStateTalk() : new NPCStateIdle();
        m_state.Enter(this);
        m_lbContent.gameObject.SetActive(state == NPCState.Talk);
    }

    public void Talk(string content)
    {
        ChangeState(NPCState.Talk);
        m_lbContent.GetComponent<ContentAppear>().Initiate(content);
    }

    void Update()
    {
        m_state.Execute(this);
    }
}
