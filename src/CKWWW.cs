using UnityEngine;

/// <summary>
/// A WWW download that gives up after a timeout (in seconds). Yielded inside a RadicalRoutine;
/// WWWData is the finished download, or null after the timeout.
/// </summary>
public class CKWWW : CoroutineReturn
{
    private WWW m_www;
    private float m_deadline;

    public CKWWW(string url, int timeoutSeconds)
    {
        m_www = new WWW(url);
        m_deadline = Time.realtimeSinceStartup + timeoutSeconds;
    }

    public WWW WWWData
    {
        get { return m_www; }
    }

    public override bool finished
    {
        get
        {
            if (m_www != null && !m_www.isDone && Time.realtimeSinceStartup > m_deadline) {
                Debug.LogWarning("WWW time out: " + m_www.url);
                m_www = null;
            }
            return m_www == null || m_www.isDone;
        }
        set { base.finished = value; }
    }
}
