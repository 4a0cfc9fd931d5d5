// Stand-in for NGUI 2.x tweens: UITweener, TweenAlpha, TweenPosition, TweenColor. A tween runs on the frame
// loop (Update, Time.deltaTime) from its start value to its end value, then disables itself and calls onFinished.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
    }

    public delegate void OnFinished(UITweener tween);

    public Method method;
    public OnFinished onFinished;

    private float m_duration;
    private float m_factor;

    // Restarts the tween on the object, adding it when missing; ends sets its start and end values.
    protected static T Begin<T>(GameObject go, float duration, System.Action<T> ends) where T : UITweener
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        ends(tween);
        tween.m_duration = duration;
        tween.m_factor = 0f;
        tween.method = Method.Linear;
        tween.onFinished = null;
        tween.enabled = true;
        if (duration <= 0f) tween.Update();
        return tween;
    }

    void Update()
    {
        m_factor = m_duration > 0f ? Mathf.Clamp01(m_factor + Time.deltaTime / m_duration) : 1f;
        Sample(method == Method.EaseIn ? m_factor * m_factor : m_factor);
        if (m_factor < 1f) return;
        enabled = false;
        if (onFinished != null) onFinished(this);
    }

    protected abstract void Sample(float t);
}

// Fades the widget (or panel) on its object.
public class TweenAlpha : UITweener
{
    private float m_from, m_to;

    private float value
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            return w != null ? w.alpha : GetComponent<UIPanel>().alpha;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) w.alpha = value;
            else GetComponent<UIPanel>().alpha = value;
        }
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        return Begin<TweenAlpha>(go, duration, tween => { tween.m_from = tween.value; tween.m_to = alpha; });
    }

    protected override void Sample(float t)
    {
        value = Mathf.Lerp(m_from, m_to, t);
    }
}

// Moves its object's local position.
public class TweenPosition : UITweener
{
    private Vector3 m_from, m_to;

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        return Begin<TweenPosition>(go, duration, tween => { tween.m_from = go.transform.localPosition; tween.m_to = pos; });
    }

    protected override void Sample(float t)
    {
        transform.localPosition = Vector3.Lerp(m_from, m_to, t);
    }
}

// Tints the widget on its object.
public class TweenColor : UITweener
{
    private Color m_from, m_to;

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        return Begin<TweenColor>(go, duration, tween => { tween.m_from = tween.GetComponent<UIWidget>().color; tween.m_to = color; });
    }

    protected override void Sample(float t)
    {
        GetComponent<UIWidget>().color = Color.Lerp(m_from, m_to, t);
    }
}
