// Stand-in for the game's NGUI 2.x Localization: reads the language file from Resources ("Localization", one
// "key = text" a line, \n for a line break); Append adds or replaces keys from more such text.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Localization : MonoBehaviour
{
    private const string Language = "Localization";
    private static Localization s_instance;
    private readonly Dictionary<string, string> m_dict = new Dictionary<string, string>();

    public static Localization instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new GameObject("Localization").AddComponent<Localization>();
                s_instance.Append(Resources.Load(Language, typeof(TextAsset)) as TextAsset);
            }
            return s_instance;
        }
    }

    public string currentLanguage
    {
        get { return Language; }
    }

    // A missing key shows as itself.
    public string Get(string key)
    {
        return m_dict.TryGetValue(key, out string text) ? text : key;
    }

    public string TryGet(string key, string fallbackKey)
    {
        return Get(m_dict.ContainsKey(key) ? key : fallbackKey);
    }

    public void Append(TextAsset asset)
    {
        if (asset != null) Append(asset.bytes);
    }

    public void Append(byte[] bytes)
    {
        foreach (string line in Encoding.UTF8.GetString(bytes).Split('\n'))
        {
            int i = line.IndexOf('=');
            if (i > 0) m_dict[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim().Replace("\\n", "\n");
        }
    }
}
