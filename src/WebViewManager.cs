using UnityEngine;

//*************************************************************************
/// <summary>
/// The device's web view over the game screen. Here there is no browser: it keeps whether it is
/// shown, and logs the page it was given.
/// </summary>
//*************************************************************************
public class WebViewManager : MonoSingleton<WebViewManager>
{
    private bool m_visible = false;

    /// <summary>
    /// A new view: blank and hidden.
    /// </summary>
    public void InstallWebView()
    {
        m_visible = false;
    }

    public void ActivateWebView(string url)
    {
        m_visible = true;
        Debug.Log("Web view shows " + url);
    }

    public void DeactivateWebView()
    {
        m_visible = false;
        Debug.Log("Web view hidden");
    }

    public bool IsVisibilityWebView()
    {
        return m_visible;
    }
}
