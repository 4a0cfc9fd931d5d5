// Stand-in for NGUI 2.x layout parts: UIRoot, UIPanel, UIGrid, UIDraggablePanel, UIScrollBar, SpringPanel, UIStretch.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}

public class UIPanel : MonoBehaviour
{
    private float m_alpha = 1f;

    public float alpha
    {
        get { return m_alpha; }
        set { m_alpha = Mathf.Clamp01(value); }
    }

    // Clipping centre (x, y) and size (z, w); a panel that does not clip shows the whole screen.
    public Vector4 clipRange
    {
        get { return new Vector4(0, 0, Screen.width, Screen.height); }
    }

    public GameObject cachedGameObject
    {
        get { return gameObject; }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }
}

// Lays its active children out in a column, one cellHeight apart, by name when sorted.
public class UIGrid : MonoBehaviour
{
    public float cellHeight = 200f;
    public bool sorted;
    public bool repositionNow;

    public void Reposition()
    {
        repositionNow = false;
        var children = new List<Transform>();
        foreach (Transform t in transform)
            if (t.gameObject.activeSelf) children.Add(t);
        if (sorted) children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        for (int i = 0; i < children.Count; i++)
            children[i].localPosition = new Vector3(0, -i * cellHeight, children[i].localPosition.z);
    }

    void Update()
    {
        if (repositionNow) Reposition();
    }
}

// Dragging is a player's gesture the stand-in has not got; ResetPosition puts the contents back where they began.
public class UIDraggablePanel : MonoBehaviour
{
    private Vector3 m_start;

    void Awake()
    {
        m_start = transform.localPosition;
    }

    public void ResetPosition()
    {
        transform.localPosition = m_start;
    }
}

public class UIScrollBar : MonoBehaviour
{
    private float m_value;

    public float scrollValue
    {
        get { return m_value; }
        set { m_value = Mathf.Clamp01(value); }
    }
}

// Moves its object towards target, faster with strength, then stops and calls onFinished.
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target;
    public float strength = 10f;
    public OnFinished onFinished;

    void Update()
    {
        Vector3 pos = Vector3.Lerp(transform.localPosition, target, strength * Time.deltaTime);
        if (Vector3.Distance(pos, target) < 0.01f)
        {
            pos = target;
            enabled = false;
        }
        transform.localPosition = pos;
        if (!enabled && onFinished != null) onFinished();
    }
}

// Scales its object to the screen: a unit-sized collider then covers the whole screen.
public class UIStretch : MonoBehaviour
{
    public enum Style
    {
        None,
        Both,
    }

    public Camera uiCamera;
    public Style style;
    public bool disableInFixedRatio;

    void Update()
    {
        if (style == Style.Both) transform.localScale = new Vector3(Screen.width, Screen.height, 1);
    }
}
