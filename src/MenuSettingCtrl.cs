/*
 * Shows the settings menu and applies the player's choices for audio, detail level, notices and
 * joystick side. The controller's Awake loads each choice from PlayerPrefs and applies the audio
 * volumes. Initialize copies the values onto the checkboxes, and OnExit reads them back, applies
 * and saves them, then hides the menu.
 */
using System;
using UnityEngine;

public class MenuSetting : MenuBase<MenuSetting>
{
    public UIMenuSetting m_menuCtrl;

    public void Show(Action onClose)
    {
        base.Show(true);
        m_menuCtrl = Controller as UIMenuSetting;
        // Passes onClose through; the controller calls it at most once, on exit.
        m_menuCtrl.Initialize(onClose);
    }
}
public class UIMenuSetting : MenuRootController
{
	public Action m_onClose;
    public bool OpenLeftHand;
    public bool OpenNotice;
    public bool OpenMusic;
    public bool OpenSound;
    public bool OpenVoice;
    public PickCheckBox LeftHandCheck;
    public PickCheckBox DetailCheck;
    public PickCheckBox NoticeCheck;
    public PickCheckBox MusicCheck;
    public PickCheckBox SoundCheck;
    public PickCheckBox VoiceCheck;
    public UITexture PlayerPic;
    public UILabel AccountID;

    private void Awake()
    {
        // Values are stored as "True"/"False" strings and default to true when absent; the
        // DetailCheck key holds the low-detail flag, not the checkbox state.
        MonoSingleton<LoadMap>.ins.LowDetails = bool.Parse(PlayerPrefs.GetString("DetailCheck", "true"));
        OpenNotice = bool.Parse(PlayerPrefs.GetString("NoticeCheck", "true"));
        OpenMusic = bool.Parse(PlayerPrefs.GetString("MusicCheck", "true"));
        OpenSound = bool.Parse(PlayerPrefs.GetString("SoundCheck", "true"));
        OpenVoice = bool.Parse(PlayerPrefs.GetString("VoiceCheck", "true"));
        OpenLeftHand = bool.Parse(PlayerPrefs.GetString("LeftHand", "true"));
        // Applies the saved volumes as soon as the controller wakes, without waiting for
        // Initialize.
        SetSound();
    }

    public void Initialize(System.Action onClose)
    {
        m_onClose = onClose;
        LeftHandCheck.Check = OpenLeftHand;
        // The detail checkbox is the inverse of LowDetails, so checked means full detail.
        DetailCheck.Check = !MonoSingleton<LoadMap>.ins.LowDetails;
        MusicCheck.Check = OpenMusic;
        SoundCheck.Check = OpenSound;
        VoiceCheck.Check = OpenVoice;
        NoticeCheck.Check = OpenNotice;

        // Each checkbox is refreshed only after all the Check values are set.
        MusicCheck.UpdateCheck();
        SoundCheck.UpdateCheck();
        DetailCheck.UpdateCheck();
        NoticeCheck.UpdateCheck();
        VoiceCheck.UpdateCheck();
        LeftHandCheck.UpdateCheck();

        MobageUserInfo mobData = SingletonProvider<Global>.Instance.GetMobageUserInfo();
        // Falls back to the local player's profile name when the Mobage user id is null or empty.
        if (null == mobData.m_userId)
        {
            AccountID.text = Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.name;
        }
        else if (mobData.m_userId == string.Empty)
        {
            AccountID.text = Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.name;
        }
        else
        {
            AccountID.text = mobData.m_userId;
        }
        UINPCIcon512.SetTexture(PlayerPic,"npc_fira_1");
    }

    private void OnBatchDownload()
    {
        Singleton<MenuBatchDownload>.ins.Show();
    }

    private void OnExit()
    {
        // Cleared after the call so a second exit does not run it again; it runs before the new
        // choices are read back, so it still sees the previous values.
        if (m_onClose != null)
        {
            m_onClose();
            m_onClose = null;
        }
        OpenLeftHand = LeftHandCheck.Check;
        // An unchecked detail box means low details, and LowDetails is what gets saved under
        // DetailCheck, e.g. an unchecked box stores "True".
        MonoSingleton<LoadMap>.ins.LowDetails = !DetailCheck.Check;
        OpenNotice = NoticeCheck.Check;
        OpenMusic = MusicCheck.Check;
        OpenSound = SoundCheck.Check;
        OpenVoice = VoiceCheck.Check;
        SetSound();
        PlayerPrefs.SetString("LeftHand", OpenLeftHand.ToString());
        PlayerPrefs.SetString("DetailCheck", MonoSingleton<LoadMap>.ins.LowDetails.ToString());
        PlayerPrefs.SetString("MusicCheck", OpenMusic.ToString());
        PlayerPrefs.SetString("SoundCheck", OpenSound.ToString());
        PlayerPrefs.SetString("VoiceCheck", OpenVoice.ToString());
        PlayerPrefs.SetString("NoticeCheck", OpenNotice.ToString());
        // Passes the left-hand choice to the virtual joystick.
        VrJoystick.VrJoy.SetJoyPos(this.OpenLeftHand);
        Hide();
    }

    /// <summary>
    /// Each channel is set to either full volume 1 or muted 0, with no partial level.
    /// </summary>
    private void SetSound()
    {
        if (OpenMusic == true)
        {
            MonoSingleton<AudioManager>.ins.SetBGMVolume(1f);
        }
        else
        {
            MonoSingleton<AudioManager>.ins.SetBGMVolume(0f);
        }
        if (OpenSound == true)
        {
            MonoSingleton<AudioManager>.ins.SetSFXVolume(1f);
        }
        else
        {
            MonoSingleton<AudioManager>.ins.SetSFXVolume(0f);
        }
        if (OpenVoice == true)
        {
            MonoSingleton<AudioManager>.ins.SetVOXVolume(1f);
        }
        else
        {
            MonoSingleton<AudioManager>.ins.SetVOXVolume(0f);
        }
    }
}
