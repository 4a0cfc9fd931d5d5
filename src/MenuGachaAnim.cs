/// <summary>
/// Shows the gacha animation menu for the given maid IDs, creating its controller only on first
/// show. Unload fades to black, then unloads and hides the black screen.
/// </summary>
public class MenuGachaAnim : MenuBase<MenuGachaAnim>
{
    private UIMenuGachaAnim m_menuCtrl;

    public void Show(int[] maidIDs)
    {
        if (!IsShown)
        {
            Show(true);
            m_menuCtrl = Controller as UIMenuGachaAnim;
        }
        m_menuCtrl.Initialize(maidIDs);
    }

    public override void Unload()
    {
        Singleton<MenuBlackScreen>.ins.FadeIn(UnityEngine.Color.black,
            delegate()
            {
                base.Unload();
                Singleton<MenuBlackScreen>.ins.Hide();
            });
    }
}
