// Stand-in for NGUI 2.x input: UICamera (the touch events, sent by the host's typed commands), UIInput,
// UIButtonMessage, UIEventListener, NGUITools.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static GameObject genericEventHandler;
    public static RaycastHit lastHit;

    // What a touch on go hits: the frontmost full-screen collider in front of it (a modal menu's or a
    // blocked menu's), else go itself.
    internal static GameObject HitObject(GameObject go)
    {
        GameObject hit = go;
        float z = go.transform.position.z;
        foreach (GameObject other in PlayerLoop.AllObjects())
            if (other.activeInHierarchy && other.GetComponent<BoxCollider>() != null && other.GetComponent<UIStretch>() != null
                && other.transform.position.z < z && !go.transform.IsChildOf(other.transform))
            {
                hit = other;
                z = other.transform.position.z;
            }
        return hit;
    }

    // A tap: press, release and click, to the object and to genericEventHandler.
    internal static void Tap(GameObject go)
    {
        lastHit.point = go.transform.position;
        Notify(go, "OnPress", true);
        Notify(go, "OnPress", false);
        Notify(go, "OnClick", null);
    }

    private static void Notify(GameObject go, string funcName, object arg)
    {
        if (genericEventHandler != null && genericEventHandler != go)
            genericEventHandler.SendMessage(funcName, arg, SendMessageOptions.DontRequireReceiver);
        go.SendMessage(funcName, arg, SendMessageOptions.DontRequireReceiver);
    }

    // The receiver a prefab would have wired (a button's target, an input's event receiver) is the nearest
    // object from go up that has the method.
    internal static void SendUp(GameObject go, string funcName, object arg)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
            foreach (MonoBehaviour mb in t.GetComponents<MonoBehaviour>())
                if (mb.enabled && mb.CallMessage(funcName, arg)) return;
    }
}

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public int maxChars;

    private string m_text = "";
    private string m_defaultText;
    private bool m_selected;

    // While it has the focus the input takes the typed text.
    public bool selected
    {
        get { return m_selected; }
        set { m_selected = value; UpdateLabel(); }
    }

    // Shown through its label; an empty input out of focus shows the label's first text, the prefab's hint.
    public string text
    {
        get { return m_text; }
        set { m_text = value ?? ""; UpdateLabel(); }
    }

    private void UpdateLabel()
    {
        if (label == null) return;
        if (m_defaultText == null) m_defaultText = label.text;
        label.text = m_text.Length > 0 || m_selected ? m_text : m_defaultText;
    }

    // The player types a line (cut to maxChars) and presses Enter: "OnSubmit" goes to the receiver with the text,
    // then the input loses the focus.
    internal void Submit(string typed)
    {
        selected = true;
        text = maxChars > 0 && typed.Length > maxChars ? typed.Substring(0, maxChars) : typed;
        UICamera.SendUp(gameObject, "OnSubmit", text);
        selected = false;
    }
}

public class UIButtonMessage : MonoBehaviour
{
    public string functionName;

    void OnClick()
    {
        UICamera.SendUp(gameObject, functionName, gameObject);
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }
}

public static class NGUITools
{
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }
}
