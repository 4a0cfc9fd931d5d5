/*
 * Opens the login menu with input blocked until its fade-in animation ends. A static method
 * switches into local mode with a default player, and only does so from the startup state.
 */
using UnityEngine;

/// <summary>
/// Menu区域
/// </summary>
public class MenuLogin : MenuBase<MenuLogin>
{
    public UIMenuLogin m_menuCtrl;

    public void Show()
    {
        base.Show(true);

        m_menuCtrl = Controller as UIMenuLogin;
        FadeIn();
    }

    override public void FadeIn()
    {
        BlockInput();
        m_menuCtrl.m_fadeinAnim.Play(OpenInput);
    }

    public static void EnterLocalMode()
    {
        if (MonoSingleton<GameStateManager>.ins.CurState is GS_Startup)
        {
            MonoSingleton<WWWConnect>.ins.EnterLocalMode();
            Singleton<PlayerInfoManager>.ins.LocalPlayer = PlayerInfo.GetDefaultPlayerInfo();
        }
    }
}
