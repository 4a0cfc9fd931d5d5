/*
 * Shows an on-screen log overlay and a value-watch window for debugging. The static Log,
 * LogWarning and LogError methods reach one shared component, found in the scene or created on
 * first use, and add a coloured, timed message to it. Update ages the messages and drops expired
 * ones. OnGUI draws them stacked up from the bottom left with fade-in, fade-out and a short slide.
 * While watched objects (AddInfo) or named values (AddMap) exist, it also draws a draggable window
 * listing them. Nothing is drawn unless the GameDefine SHOW_CKDEBUG flag is set.
 */
using System;
using System.Collections;
using UnityEngine;
using KWFramework.KWNative;
using CodeTitans.JSon;
using System.Net.NetworkInformation;


public class CKDebug : MonoBehaviour
{
    /// <summary>
    /// Set in Start to m_messageTime - m_fadeTime; with the defaults, 35 - 0.5 gives 34.5 seconds
    /// of age before fading out begins.
    /// </summary>
    public float m_fadeOutTime = 0;

    public float m_messageTime = 35f;
    public float m_scrollTime = 0.3f;
    public float m_fadeTime = 0.5f;
    /// <summary>
    /// The window's default layout is the right third of the screen, top third of the height; OnGUI
    /// reapplies it each time the window reappears after being hidden.
    /// </summary>
    public Rect m_winRect = new Rect(Screen.width * 2 / 3, 0, Screen.width / 3, Screen.height / 3);

    /// <summary>
    /// True while the window was drawn last frame, so its position is reset only when it first
    /// appears, not while the user is dragging it.
    /// </summary>
    private bool m_wasWinShown = false;

    /// <summary>
    /// m_messages, m_times and m_colors are parallel lists: one index is one message, so they must
    /// always be added to and removed from together. m_times holds seconds left to live.
    /// </summary>
    private ArrayList m_messages = new ArrayList();
    private ArrayList m_times = new ArrayList();
    private ArrayList m_colors = new ArrayList();
    private ArrayList m_infos = new ArrayList();
    private Hashtable m_maps = new Hashtable();
    /// <summary>
    /// Counts down from m_scrollTime after each new message and drives the slide of the message
    /// stack.
    /// </summary>
    private float m_scrollTimeLeft = 0f;
    /// <summary>
    /// Total height of the stack when the last slide finished; the slide moves from this height to
    /// the new one.
    /// </summary>
    private int m_lastHeight = 0;
    private Vector2 m_infoListScrollPos = Vector2.zero;
    private Rect m_scrollViewRect;
    private Rect m_scrollCanvasRect;

    private static CKDebug instance = null;
    /// <summary>
    /// Resolves the cached instance, else any CKDebug in the scene, else a new "DebugMsg" object;
    /// Unity's bool test on a component also treats a destroyed one as missing.
    /// </summary>
    public static CKDebug ins
    {get{
            if(!instance){
                instance = (CKDebug)FindObjectOfType(typeof(CKDebug));
                if(!instance){
                    instance = new GameObject("DebugMsg").AddComponent(typeof(CKDebug)) as CKDebug;
                }
            }
            return instance;
        }
    }

    public static void Log(object message)
    {
        // A null message is shown as the text "Null" instead of throwing.
        string msg = message == null ? "Null" : message.ToString();
        ins.AddMessage(msg, Color.white);
    }

    public static void LogWarning(object message)
    {
        string msg = message == null ? "Null" : message.ToString();
        ins.AddMessage(msg, Color.yellow);
    }

    public static void LogError(object message)
    {
        string msg = message == null ? "Null" : message.ToString();
        ins.AddMessage(msg, Color.red);
    }

    public static void AddInfo(object obj, string name)
    {
        InfoValue v = new InfoValue(obj, name);
        // A value that already counts as equal under InfoValue's comparison is not added twice.
        if(ins.m_infos.Contains(v))
        {
            return;
        }
        ins.m_infos.Add(v);
        return;
    }

    public static void AddMap(string name, object value)
    {
        // The indexer replaces the value of an existing name.
        ins.m_maps[name] = value;
    }

    private void AddMessage(string text, Color color){
        this.m_messages.Add(text);
        this.m_times.Add(this.m_messageTime);
        this.m_colors.Add(color);
        // Each new message restarts the slide animation.
        this.m_scrollTimeLeft = this.m_scrollTime;
    }

    private void UpdateMessages(){
        float deltaTime = Time.deltaTime;
        for(int i = 0; i < m_times.Count; ++i) {
            m_times[i] = ((float)m_times[i]) - deltaTime;
        }

        // All messages start with m_messageTime and tick together, so the oldest sit at the front
        // and removal can stop at the first one still alive.
        while(m_times.Count > 0 && ((float)m_times[0]) < 0) {
            m_times.RemoveAt(0);
            m_messages.RemoveAt(0);
            m_colors.RemoveAt(0);
        }

        m_scrollTimeLeft -= deltaTime;
        if(m_scrollTimeLeft < 0){
            m_scrollTimeLeft = 0;
        }
    }

    void Start()
    {
        // Computed once, so later changes to m_messageTime or m_fadeTime are not reflected in the
        // fade-out start.
        m_fadeOutTime = m_messageTime - m_fadeTime;
    }

    void Update()
    {
        UpdateMessages();
    }
    
    void OnGUI()
    {
        if (!Singleton<GameDefine>.ins.SHOW_CKDEBUG)
            return;

        // A very negative depth draws this GUI above other OnGUI output.
        GUI.depth = -10000;
        int len = this.m_messages.Count;
        int[] heights = new int[len];
        int totalHeight = 0;
        int w = Screen.width * 2 / 3;
        for(int i = 0; i < len; ++i){
            // Heights are measured at the same width the labels are drawn with, so wrapped lines
            // get their full height.
            int h = (int) GUI.skin.label.CalcHeight(new GUIContent(this.m_messages[i] as string), w);
            heights[i] = h;
            totalHeight += h;
        }
        
        // Shifts the stack down by the height added since the scroll began, scaled by the remaining
        // scroll fraction. For example, 0.15 of 0.3 seconds with 40 new pixels gives 20 pixels.
        Rect r = new Rect(2f, Screen.height - 2f - totalHeight+ m_scrollTimeLeft / m_scrollTime * (totalHeight - m_lastHeight) - 20f, w, 20f);
        // Once the slide ends, the current height becomes the baseline for the next one.
        if(m_scrollTimeLeft <= 0) {
            m_lastHeight = totalHeight;
        }

        
        Color lastColor = GUI.color;
        for (int i = 0; i < len; ++i)
        {
            string msg = (string) this.m_messages[i];
            // Age is the time the message has lived. With defaults, age 0.25 gives alpha 0.25/0.5
            // = 0.5 when fading in; age 34.75 gives 1 - 0.25/0.5 = 0.5 when fading out.
            float time = this.m_messageTime - (float)this.m_times[i];
            Color color = (Color) this.m_colors[i];
            if(time < m_fadeTime) {
                GUI.color = new Color(color.r, color.g, color.b, time / m_fadeTime);
            }
            else if(time >= m_fadeOutTime){
                GUI.color = new Color(color.r, color.g, color.b, 1f - (time - m_fadeOutTime) / m_fadeTime);
            }
            else {
                GUI.color = color;
            }
            r.height = heights[i];
            GUI.Label(r, msg);
            r.y += heights[i];
        }
        // Restores the colour so GUI drawn afterwards is not tinted.
        GUI.color = lastColor;


        if(m_infos.Count != 0 || m_maps.Count != 0)
        {
            if(!m_wasWinShown)
            {
                m_winRect.Set(Screen.width * 2 / 3, 0, Screen.width / 3, Screen.height / 3);
            }

            // Feeding the returned rect back into m_winRect keeps the position the user dragged
            // to.
            m_winRect = GUI.Window(0x1AE7, m_winRect, ShowInfoList, "value info");
            m_wasWinShown = true;
        }
        else
        {
            m_wasWinShown = false;
        }
    }



    private void ShowInfoList(int id)
    {
        // Clearing both collections hides the window from the next frame, and its layout is reset
        // when it is shown again.
        if(GUI.Button(new Rect(4, 0, 18, 18), "x"))
        {
            m_infos.Clear();
            m_maps.Clear();
            m_infoListScrollPos = Vector2.zero;
            return;
        }

        string infos = string.Empty;
        foreach (InfoValue iv in m_infos)
        {
            // Entries whose value is currently null are left out of the list.
            object obj = iv.Get();
            if(obj != null)
            {
                // Newlines go only between entries, never before the first.
                if (!string.IsNullOrEmpty(infos))
                    infos += "\n";
                infos += iv.name + ":  " + obj.ToString();
            }
        }

        foreach (DictionaryEntry de in m_maps)
        {
            if(de.Value != null)
            {
                if (!string.IsNullOrEmpty(infos))
                    infos += "\n";
                infos += de.Key + ":  " + de.Value.ToString();
            }
        }

        // The view starts below the 18-pixel strip holding the close button; the canvas is 20
        // pixels narrower to leave room for the scrollbar, and its height is measured from the
        // text.
        m_scrollViewRect.Set(0, 18, m_winRect.width, m_winRect.height - 20);
        m_scrollCanvasRect.Set(0, 18, m_winRect.width - 20, GUI.skin.label.CalcHeight(new GUIContent(infos), m_winRect.width - 20));
        m_infoListScrollPos = GUI.BeginScrollView(m_scrollViewRect, m_infoListScrollPos, m_scrollCanvasRect);

        GUILayout.Label(infos);
        
        GUI.EndScrollView();
        // Called after the content so the rest of the window acts as a drag handle.
        GUI.DragWindow();
    }
}
