/// <summary>
/// Shows the announcement page in a web view and runs a caller-supplied action once when the menu
/// is hidden or unloaded. Show takes the page address from the first announce URL configure entry.
/// It falls back to a fixed address when that table is null or reading it throws, then activates
/// the web view and stores the close action last. Hide and Unload share the same cleanup.
/// </summary>
public class MenuAnnounce : MenuBase<MenuAnnounce>
{
    public System.Action m_onClose;

    public void Show(System.Action onClose)
    {
        base.Show(true);
        MonoSingleton < WebViewManager >.ins.InstallWebView();
        string url = string.Empty;
       
        try
        {
            // An empty array makes the index below throw, and the catch turns that into the fixed
            // address too.
            AnnounceURLConfigure[] announceURLConfigures = StaticConfigure.ins.announceURLConfigures;
            if (announceURLConfigures == null)
            {
                UnityEngine.Debug.LogWarning("announceURLConfigures is null");
                url = "http://m.ck.mobage.tw/article/category/2/0/15?from=anngame";
            }
            else
            {
                url = announceURLConfigures[0].URL;
                UnityEngine.Debug.Log("get URL from xls");
            }
        }
        catch
        {
            UnityEngine.Debug.LogWarning("get URL exception");
            url = "http://m.ck.mobage.tw/article/category/2/0/15?from=anngame";
        }
        
        UnityEngine.Debug.Log("URL = " + url);

        MonoSingleton<WebViewManager>.ins.ActivateWebView(url);
        // With the MOBAGE flag set, the menubar is hidden while the page shows; Hide and Unload
        // show it again.
        if (Singleton<GameDefine>.ins.MOBAGE)
        {
            MobageClient.Instance.setMenubarHidden();
        }
        this.m_onClose = onClose;
    }

    public override void Unload()
    {
        base.Unload();
        // The web view is deactivated here only when running in the Windows or macOS editor, and
        // only if it is visible.
        if ((UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor) || (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor))
        {
            if (MonoSingleton<WebViewManager>.ins.IsVisibilityWebView())
            {
                MonoSingleton<WebViewManager>.ins.DeactivateWebView();
            }
        }
        if (Singleton<GameDefine>.ins.MOBAGE)
        {
            MobageClient.Instance.setMenubarShown();
        }
        if (this.m_onClose != null)
        {
            // The field is cleared before the action runs, so a second Hide or Unload does not
            // repeat it. An action that calls Show again keeps the callback it newly stores.
            System.Action action = this.m_onClose;
            this.m_onClose = null;
            action();
        }
    }

    public override void Hide()
    {
        base.Hide();
        if ((UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor) || (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor))
        {
            if (MonoSingleton<WebViewManager>.ins.IsVisibilityWebView())
            {
                MonoSingleton<WebViewManager>.ins.DeactivateWebView();
            }
        }
        if (Singleton<GameDefine>.ins.MOBAGE)
        {
            MobageClient.Instance.setMenubarShown();
        }
        if (this.m_onClose != null)
        {
            System.Action action = this.m_onClose;
            this.m_onClose = null;
            action();
        }
    }
}
