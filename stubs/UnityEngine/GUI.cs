// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUIContent, GUISkin): nothing is
// drawn on a screen; the labels' text of the last OnGUI pass is kept for the host's `screen`; heights are measured
// in a fixed font of 8 by 20 pixels a character. No mouse: buttons are never pressed.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        // The text of the labels drawn in the last OnGUI pass, in drawing order.
        public static readonly List<string> labels = new List<string>();

        public static Color color = Color.white;
        public static int depth;

        public static GUISkin skin { get; } = new GUISkin();

        public static void Label(Rect position, string text)
        {
            labels.Add(text);
        }

        public static bool Button(Rect position, string text)
        {
            return false;
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            func(id);
            return clientRect;
        }

        public static void DragWindow()
        {
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options)
        {
            GUI.labels.Add(text);
        }
    }

    public sealed class GUILayoutOption
    {
    }

    public class GUIContent
    {
        public string text;

        public GUIContent(string text)
        {
            this.text = text;
        }
    }

    public class GUIStyle
    {
        // Each line wraps at the width; 8 pixels a character, 20 a line.
        public float CalcHeight(GUIContent content, float width)
        {
            int lines = 0, perLine = System.Math.Max(1, (int)(width / 8));
            foreach (string line in (content.text ?? "").Split('\n'))
                lines += System.Math.Max(1, (line.Length + perLine - 1) / perLine);
            return lines * 20f;
        }
    }

    public sealed class GUISkin : Object
    {
        public GUIStyle label { get; } = new GUIStyle();
    }
}
