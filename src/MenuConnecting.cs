using UnityEngine;

//*********************************************************************
/// <summary>
///  Menu class for connecting animation
/// </summary>
//*********************************************************************
public class MenuConnecting : MenuBase<MenuConnecting>
{
    public UIMenuConnecting m_menuCtrl;     // controller of this menu
    /// <summary>
    /// Counts outstanding Show calls. The menu stays visible until the count returns to zero.
    /// </summary>
    private int m_refCount = 0;


    public override bool IsFullScreen
    {
        get { return false; }
    }

    /// <summary>
    ///   Show this menu. Hide() should be called for closing this menu. 
    ///   If Show() is called multiple times, Hide() should be called as many times as Show()
    /// </summary>
    public void Show()
    {
        if( m_refCount == 0 ) {
            SetLayer(E_ModalLayer.Top);
            base.Show(true);

            m_menuCtrl = Controller as UIMenuConnecting;
            m_menuCtrl.m_tweenAlpha.GetComponent<UIWidget>().alpha = 0.0f;
            // Fades the indicator up to partial opacity over 1.2 seconds, not full opacity.
            TweenAlpha.Begin(m_menuCtrl.m_tweenAlpha.gameObject, 1.2f, 0.35f );
        }
        m_refCount++;
    }

    public override void Hide()
    {
        // Extra Hide calls are clamped at zero and still hide the menu.
        if( m_refCount > 0 ) {
            m_refCount--;
        }

        if( m_refCount <= 0 ) {
            base.Hide();
        }
    }

    public override void Unload()
    {
        // Unloading drops every outstanding Show, so the next Show starts fresh.
        m_refCount = 0;
        base.Unload();
    }

}
