/*
 * Runs the lobby screen. Initialize refreshes hint flags, starts the queued login messages,
 * readies stage and assist-boss data, caches the assist-boss child objects and starts polling for
 * order events. LoginMessage carries one queued text and an optional close callback. The input
 * handlers each open one menu, and several of them slide button groups between a visible position
 * and a hidden one with 0.3 second tweens, swapping a page's main buttons for its sub buttons and
 * back. CheckOrder keeps the order button and m_currOrderAcitvityId in step with the configured
 * event windows. CheckAssistBoss switches the assist-boss button between a countdown and an
 * appeared state.
 */
using UnityEngine;
using System;

public class LoginMessage
{
    /// <summary>
    /// Either text for a message box, or the marker "_announce", which ShowLoginMessage treats as a
    /// request to show the announcement menu instead.
    /// </summary>
    public string m_message;

    /// <summary>
    /// When set, it is passed to the message box as its close callback, replacing the chaining to
    /// the next queued message.
    /// </summary>
    public Action<bool> m_onClose;
}

/// <summary>
/// 设计：大厅按钮遵循分层原则，一共分三级，一个主按钮界面，底下的主按钮实现各种功能，
/// 二级按钮界面内的是次按钮，上面做了位置隐藏的动画效果，第三级按钮是三级界面内部的按钮，
/// 作用范围不会过大，尽可能的不要从三级界面进入二级界面或者跳转主按钮位置
/// </summary>
public class UIMenuLobby : MenuRootController
{

    public GameObject m_objOrder;
    public GameObject m_objAssistBoss;

    public UIDraggableLobby m_pageCtrl;

    // first floor button on the right
    public GameObject m_goGachaButtons;

    // second floor main buttons
    public GameObject m_goPage0Buttons;
    public GameObject m_goPage1Buttons;
    public GameObject m_goPage2Buttons;

    // second floor cats house sub buttons
    public GameObject m_goSoulButtons;

    // second floor adventure sub buttons
    public GameObject m_goAdvButtons;

    // second floor draining sub buttons
    public GameObject m_goTrainButtons;

    public UILobbyCharacter m_stone;
    public UIButtonLock[] ButtonLocks;

    private GameObject m_objTimeMgr;
    private GameObject m_appearBoss;
    private UILabel m_lblBtnName;
    private UILabel m_lblBtnTime;

    /// <summary>
    /// Stays -1 until CheckOrder shows the button for an event; OnOrder passes the current value to
    /// the order menu.
    /// </summary>
    private int m_currOrderAcitvityId = -1;

    #region Button Animation
    private Vector3 m_ButtonsVisiblePos = Vector3.zero;
    /// <summary>
    /// Hidden groups sit 400 units to the right of their visible position. Every slide in this
    /// class tweens to one of these two values over 0.3 seconds.
    /// </summary>
    private Vector3 m_ButtonsInvisiblePos = new Vector3(400, 0, 0);
    #endregion

    public void Initialize()
    {
        MonoSingleton<GameHintManager>.ins.UpdateNotifyFlags();

        ShowLoginMessage();

        Singleton<MenuBusyText>.ins.Show();
        UILobbyTip.s_current.UpdateLabel();
        MonoSingleton<GameStageData>.ins.Init();
        Singleton<PlayerInfoManager>.ins.AssistBossData.MsgReliveBossTime();


        // These lookups use fixed child names. TimeMgr must be found before lbl_time, because the
        // label is looked up under it. CheckAssistBoss relies on all four cached objects being set
        // here first.
        m_objTimeMgr = m_objAssistBoss.transform.FindChild("TimeMgr").gameObject;
        m_lblBtnName = m_objAssistBoss.transform.FindChild("lbl_name").GetComponent<UILabel>();
        m_lblBtnTime = m_objTimeMgr.transform.FindChild("lbl_time").GetComponent<UILabel>();
        m_appearBoss = m_objAssistBoss.transform.FindChild("AppearBoss").gameObject;
        // The order button stays hidden until a poll finds an active event.
        m_objOrder.SetActive(false);
        // The method is invoked by its name as a string, so renaming CheckOrder stops the polling
        // without a compile error. The first check runs after 0.5 seconds, then one runs every 5
        // seconds.
        InvokeRepeating("CheckOrder", 0.5f, 5f);

    }

    /// <summary>
    /// Takes the head of the shared queue and shows it. Announcements and plain messages pass
    /// ShowLoginMessage as their close callback, so closing one shows the next. For example, a
    /// queue of announce, A, B shows the announcements, then A, then B. A message with its own
    /// m_onClose ends the chain there. An empty queue does nothing.
    /// </summary>
    private void ShowLoginMessage()
    {
        if (Singleton<MenuLobby>.ins.m_loginMessage.Count > 0)
        {
            LoginMessage loginMessage = Singleton<MenuLobby>.ins.m_loginMessage[0];
            Singleton<MenuLobby>.ins.m_loginMessage.RemoveAt(0);

            if (loginMessage.m_message == "_announce")
            {
                Singleton<MenuAnnounce>.ins.Show(ShowLoginMessage);
            }
            else if (loginMessage.m_onClose != null)
            {
                Singleton<MenuMessageBox>.ins.Show(loginMessage.m_message, string.Empty, loginMessage.m_onClose, UIWidget.Pivot.Center, 0, E_ModalLayer.System);
            }
            else
            {
                Singleton<MenuMessageBox>.ins.Show(loginMessage.m_message, string.Empty, UIWidget.Pivot.Center, ShowLoginMessage, 0, E_ModalLayer.System);
            }
        }
    }

    #region Input Handler
    void OnResumed()
    {
        UILobbyTip.s_current.UpdateLabel();
    }

    void OnSwitch()
    {

    }

    void OnGacha()
    {
        Singleton<MenuGacha>.ins.Show(null);
    }

    void OnOpenStore()
    {
        Singleton<MenuStore>.ins.Show(null);
    }

    void OnOpenCDKey()
    {
        Singleton<MenuCDKey>.ins.Show(null);
    }

    #endregion

    /// <summary>
    /// Returns to the top layer: all three main page groups slide in, while the gacha group and
    /// every sub-button group slide out.
    /// </summary>
    void OnSubBack()
    {
        TweenPosition.Begin(m_goGachaButtons, 0.3f, m_ButtonsInvisiblePos);
        TweenPosition.Begin(m_goPage0Buttons, 0.3f, m_ButtonsVisiblePos);
        TweenPosition.Begin(m_goPage1Buttons, 0.3f, m_ButtonsVisiblePos);
        TweenPosition.Begin(m_goPage2Buttons, 0.3f, m_ButtonsVisiblePos);

        TweenPosition.Begin(m_goSoulButtons, 0.3f, m_ButtonsInvisiblePos);
        TweenPosition.Begin(m_goAdvButtons, 0.3f, m_ButtonsInvisiblePos);
        TweenPosition.Begin(m_goTrainButtons, 0.3f, m_ButtonsInvisiblePos);
    }

    #region  Top Buttons

    void OnAP()
    {
        Singleton<MenuAPBP>.ins.Show(E_MenuAPBP.AP, null);
    }

    void OnBP()
    {
        Singleton<MenuAPBP>.ins.Show(E_MenuAPBP.BP, null);
    }
    #endregion

    #region Top Education Tab Buttons

    void OnPublicInfo()
    {
        Singleton<MenuAnnounce>.ins.Show(null);
    }

    void OnOrder()
    {
        Singleton<MenuOrder>.ins.Show(null, m_currOrderAcitvityId);
    }

    void OnSign()
    {
        Debug.Log("OnSign");
        Singleton<Assets.Scripts.Menu.MenuDailyReward.MenuDailyReward>.ins.Show(null);
    }

    void OnLoginReward()
    {
        Debug.Log("OnLoginReward");
        Singleton<Assets.Scripts.Menu.MenuAchievement.MenuAchievement>.ins.Show(null);
    }

    void OnMysticalTent()
    {
        Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("LOBBY_NoOpen"), string.Empty, UIWidget.Pivot.Center, null, 0, E_ModalLayer.System);
        Debug.Log("OnMysticalTent");
    }
    #endregion

    void OnAssistBoss()
    {
        Singleton<MenuAssistBoss>.ins.Show(null);

    }

    // first floor buttons
    void OnFriend()
    {
        Singleton<MenuFriendList>.ins.Show();
    }

    void OnPlayerInfo()
    {
        Singleton<MenuPlayerInfo>.ins.Show();
    }

    void OnHelp()
    {
        Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("ERR_NotImplemented"), string.Empty, UIWidget.Pivot.Center, null, 0, E_ModalLayer.System);
    }

    void OnMaidCollection(GameObject go)
    {
        Singleton<MenuMaidCollection>.ins.Show();
    }

    void OnRanking()
    {
        Singleton<MenuRanking>.ins.Show(E_RankingType.AllRankings);
    }

    #region Switch adv buttons
    /// <summary>
    /// Only page 1 swaps with the adventure group; the soul and training groups pair with page 2
    /// and are left where they are.
    /// </summary>
    void OnSwitchAdv()
    {
        // hide second floor main buttons and showing sub buttons
        TweenPosition.Begin(m_goPage1Buttons, 0.3f, m_ButtonsInvisiblePos);
        TweenPosition.Begin(m_goAdvButtons, 0.3f, m_ButtonsVisiblePos);
    }

    void OnMap()
    {
        Singleton<MenuWorldMap>.ins.Show(null);
    }

    void OnTower()
    {
        Singleton<MenuTower>.ins.Show(null);
    }

    void OnSetting()
    {
        Singleton<MenuSetting>.ins.Show(null);
    }

    void OnSubBackAdv()
    {
        TweenPosition.Begin(m_goPage1Buttons, 0.3f, m_ButtonsVisiblePos);
        TweenPosition.Begin(m_goAdvButtons, 0.3f, m_ButtonsInvisiblePos);
    }
    #endregion

    void OnBattle()
    {
        // In local connection state a message is shown and the PVP menu is not opened.
        if (MonoSingleton<WWWConnect>.ins.State == E_ConnectionState.Local)
        {
            Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("ERR_LocalModeNotSupported"), string.Empty, UIWidget.Pivot.Center, null, 0, E_ModalLayer.System);
            return;
        }

        Singleton<MenuPVP>.ins.Show();
    }


    void OnMission()
    {
        Singleton<MenuTutorial>.ins.Show();
    }

    void OnFormation()
    {
        Singleton<MenuMaidFormation>.ins.Show(E_FormationCategory.Explore);
    }

    void OnAlchemy()
    {
        Singleton<MenuMetallurge>.ins.Show();
    }

    #region Switch cats house sub buttons
    void OnSoulSub()
    {
        // hide second floor main buttons and showing sub buttons
        TweenPosition.Begin(m_goPage2Buttons, 0.3f, m_ButtonsInvisiblePos);
        TweenPosition.Begin(m_goSoulButtons, 0.3f, m_ButtonsVisiblePos);

        // The training group is also pushed out, so only one page-2 sub group is on screen at a
        // time.
        TweenPosition.Begin(m_goTrainButtons, 0.3f, m_ButtonsInvisiblePos);
    }

    void OnSoulUpgrade()
    {
        Singleton<MenuMaidStrengthen>.ins.Show();
    }

    void OnSoulGive()
    {
        Singleton<MenuMaidGive>.ins.Show();
    }

    void OnSoulCombine()
    {
        Singleton<MenuMaidCombine>.ins.Show();
    }

    void OnSoulSell()
    {
        Singleton<MenuMaidSell>.ins.Show();
    }

    void OnSoulDedication()
    {
        Singleton<MenuMaidSell>.ins.Show();
    }

    void OnSoulBack()
    {
        TweenPosition.Begin(m_goPage2Buttons, 0.3f, m_ButtonsVisiblePos);
        TweenPosition.Begin(m_goSoulButtons, 0.3f, m_ButtonsInvisiblePos);

        TweenPosition.Begin(m_goTrainButtons, 0.3f, m_ButtonsInvisiblePos);
    }
    #endregion

    #region Switch draining sub buttons

    void OnTrainSub()
    {
        // If there is no local player, the level check is skipped and the sub buttons open.
        // Otherwise, a level below collectLv shows the required level in the localized text and
        // leaves the buttons where they are.
        if (Singleton<PlayerInfoManager>.ins.LocalPlayer != null
            && Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.lv < StaticConfigure.ins.playerAttr.collectLv)
        {
            Singleton<MenuMessageBox>.ins.Show(String.Format(Localization.instance.Get("CRG_PlayerLevel"), StaticConfigure.ins.playerAttr.collectLv), string.Empty, UIWidget.Pivot.Center, null, 0, E_ModalLayer.System);
        }
        else
        {
            // The near-collect guide is started every time the level check passes, before the
            // slide.
            Singleton<TutorialManager>.ins.StartInClient(E_GuideTypeMode.NearCollect);
            // hide second floor main buttons and showing sub buttons
            TweenPosition.Begin(m_goPage2Buttons, 0.3f, m_ButtonsInvisiblePos);
            TweenPosition.Begin(m_goTrainButtons, 0.3f, m_ButtonsVisiblePos);

            TweenPosition.Begin(m_goSoulButtons, 0.3f, m_ButtonsInvisiblePos);
        }
    }

    void OnCarriage()
    {
        Singleton<MenuCarriage>.ins.Show();
    }

    void OnTraining()
    {
        Singleton<MenuMaidEnhance>.ins.Show();
    }

    void OnKizuna()
    {

    }

    void OnTrainBack()
    {
        TweenPosition.Begin(m_goPage2Buttons, 0.3f, m_ButtonsVisiblePos);
        TweenPosition.Begin(m_goTrainButtons, 0.3f, m_ButtonsInvisiblePos);

        TweenPosition.Begin(m_goSoulButtons, 0.3f, m_ButtonsInvisiblePos);
    }
    #endregion

    void OnOpenBag()
    {
        Singleton<MenuBag>.ins.Show(null);
    }

    private void OnDialogueEnd()
    {
        Debug.Log("OnDialogueEnd");
        SingletonProvider<PlotDialogue>.Instance.Hide();

        MonoSingleton<GameStateManager>.ins.ChangeToState(typeof(GS_Lobby));
    }

    /// <summary>
    /// Shows the order button for the first event whose window holds now, start exclusive and end
    /// inclusive. noEventActive stays true only when no event is active, and only then is the button
    /// hidden.
    /// </summary>
    private void CheckOrder()
    {
        bool noEventActive = true;
        for (int i = 0; i < StaticConfigure.ins.orderConfigures.Length; i++)
        {
            if (ServerTime.Now > StaticConfigure.ins.orderConfigures[i].OrderStartTime && ServerTime.Now <= StaticConfigure.ins.orderConfigures[i].OrderEndTime)
            {
                noEventActive = false;

                // Only a hidden button is filled in. Once it is showing, later polls leave the
                // label, icon and m_currOrderAcitvityId unchanged, even if a different event is
                // now the first active one. That holds until every window has closed and the
                // button has been hidden.
                if (m_objOrder.activeSelf == false)
                {
                    m_objOrder.SetActive(true);
                    m_currOrderAcitvityId = StaticConfigure.ins.orderConfigures[i].Id;

                    // The lookup by Id returns the entry at i, unless an earlier entry has the
                    // same Id; in that case the earlier entry supplies the name and icon.
                    OrderConfigure orderConfig = StaticConfigure.ins.orderConfigures.Find(x => x.Id == m_currOrderAcitvityId);
                    if (orderConfig != null)
                    {
                        m_objOrder.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.instance.Get(orderConfig.EventName);
                        UIOrderIcon128.SetTexture(m_objOrder.transform.FindChild("tex_order").GetComponent<UITexture>(), orderConfig.EventIcon);
                    }
                    else
                    {
                        Debug.Log("m_orderConfig == null....Error!!!");
                    }
                    break;
                }


            }

        }
        if (noEventActive && m_objOrder.activeSelf == true)
        {
            m_objOrder.SetActive(false);
        }
    }

    private void CheckAssistBoss()
    {
        // Until the assist-boss request has answered, the button is left as it is.
        if (Singleton<PlayerInfoManager>.ins.AssistBossData.IsReqResponse == false)
        {
            return;
        }
        // Remaining time is the relive time, converted from its server format, minus now. For
        // example, a relive time 90 seconds ahead gives a 90 second countdown; zero or less counts
        // as appeared.
        TimeSpan time = ServerTime.CPPTime2DateTime(Singleton<PlayerInfoManager>.ins.AssistBossData.ReliveBossTime) - ServerTime.Now;
        if (time.TotalSeconds > 0)
        {
            if (m_objTimeMgr.activeSelf == false)
            {
                m_objTimeMgr.SetActive(true);
            }

            if (m_appearBoss.activeSelf == true)
            {
                m_appearBoss.SetActive(false);
            }
            m_lblBtnTime.text = time.FormatStringHour();
            m_lblBtnName.text = Localization.instance.Get("LOBBY_NoBossAppear");
        }
        else
        {
            // This branch also makes the assist-boss button itself active, which the countdown
            // branch does not touch.
            if (m_objAssistBoss.activeSelf == false)
            {
                m_objAssistBoss.SetActive(true);
            }

            if (m_objTimeMgr.activeSelf == true)
            {
                m_objTimeMgr.SetActive(false);
            }
            if (m_appearBoss.activeSelf == false)
            {
                m_appearBoss.SetActive(true);
            }
            m_lblBtnName.text = Localization.instance.Get("LOBBY_BossAppear");

        }
    }
}
