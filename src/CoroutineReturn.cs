/// <summary>
/// Yielded inside a RadicalRoutine: the coroutine waits until finished is true.
/// </summary>
public class CoroutineReturn
{
    private bool m_finished = false;

    public virtual bool finished
    {
        get { return m_finished; }
        set { m_finished = value; }
    }
}
