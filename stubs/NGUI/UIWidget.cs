// Stand-in for NGUI 2.x widgets: UIWidget, UILabel, UISprite, UITexture, UIFont, UIAtlas. Nothing is drawn;
// a widget keeps its colour and alpha, a label its text, a texture its Texture, and sizes are measured from the text.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        Center,
        Left,
    }

    private Color m_color = Color.white;

    public Color color
    {
        get { return m_color; }
        set { m_color = value; }
    }

    public float alpha
    {
        get { return m_color.a; }
        set { m_color.a = value; }
    }

    public Pivot pivot { get; set; }

    public GameObject cachedGameObject
    {
        get { return gameObject; }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }
}

public class UILabel : UIWidget
{
    private static readonly UIFont s_font = new UIFont();
    private string m_text = "";

    public string text
    {
        get { return m_text; }
        set { m_text = value ?? ""; }
    }

    public int lineWidth { get; set; }

    public bool supportEncoding
    {
        get { return true; }
    }

    public int spacingX
    {
        get { return 0; }
    }

    public int spacingY
    {
        get { return 0; }
    }

    public UIFont.SymbolStyle symbolStyle
    {
        get { return UIFont.SymbolStyle.None; }
    }

    // A label with no font of its own prints in the stand-in's fixed-width font.
    public UIFont font
    {
        get { return s_font; }
    }

    public Vector2 relativeSize
    {
        get { return font.CalculatePrintedSize(m_text, supportEncoding, symbolStyle, spacingX, spacingY); }
    }
}

public class UISprite : UIWidget
{
    private float m_fillAmount = 1f;

    public string spriteName { get; set; }

    public UIAtlas atlas { get; set; }

    public float fillAmount
    {
        get { return m_fillAmount; }
        set { m_fillAmount = Mathf.Clamp01(value); }
    }
}

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }
}

// Fixed-width: every glyph is one unit wide and a line one unit high; labels have no spacing.
public class UIFont : MonoBehaviour
{
    public enum SymbolStyle
    {
        None,
    }

    private static readonly Regex s_colorCodes = new Regex(@"\[[0-9a-fA-F]{6}\]|\[-\]");

    public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle, int spacingX, int spacingY)
    {
        if (encoding) text = s_colorCodes.Replace(text, "");
        string[] lines = text.Split('\n');
        int longest = 0;
        foreach (string line in lines) longest = Mathf.Max(longest, line.Length);
        return new Vector2(longest, lines.Length);
    }
}

public class UIAtlas : MonoBehaviour
{
    public class Sprite
    {
        public string name;
    }

    private readonly List<Sprite> m_sprites = new List<Sprite>();

    public List<Sprite> spriteList
    {
        get { return m_sprites; }
    }
}
