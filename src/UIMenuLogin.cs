/*
 * Runs the login screen. A click on the background starts LoginCoroutine: the Mobage build
 * connects to the platform, picks a game server from the saved choice, the latest server or the
 * user id, and waits for the login button; otherwise it waits for a name and password.
 * CheckBundleVersion then compares the bundle info file, and after it the configure file, with the
 * server's version files, downloading and caching each on a mismatch; only then does it connect to
 * the game server. A login reply chains getFPEX and getLoginInfo, queuing lobby messages before
 * the lobby state; a register reply starts the tutorial state instead.
 */
using UnityEngine;
using System.Collections;

using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

public class UIMenuLogin : MenuRootController
{
    public UIInput m_inUserName;
    public UIInput m_inPassword;
    public UIAnimController m_fadeinAnim;

    public UITabPage m_tabUsrPwd;
    public UITabPage m_tabServerList; 

    private string m_curServerName;
    private string m_curServerId;

    public UILabel m_lbHidden;
    public UILabel m_lbVersion;
    public UILabel m_lbServerName;
    public GameObject m_bottomBar;

    /// <summary>
    /// Result of one version or data fetch; OnCheckBundleVersion reads it to choose the next step.
    /// </summary>
    enum E_GetBundleResult
    {
        OK,
        Update,
        Retry,
        Error
    }

    /// <summary>
    /// Set while LoginCoroutine waits for the login button. OnLogin clears it to release the
    /// coroutine, or, if it is already clear, starts the bundle check itself.
    /// </summary>
    private bool m_waiting = true;

    /// <summary>
    /// Shared by the version fetch and the data fetch of one check, so at most one retry in total
    /// is made before Error.
    /// </summary>
    private int m_retryTimes;

    void Start()
    {
        // The Mobage build shows the platform user id; otherwise the field shows the last saved
        // user name, which is empty by default.
        m_inUserName.text = Singleton<GameDefine>.ins.MOBAGE ? MobageClient.Instance.UserId : PlayerPrefs.GetString("CK_USER_NAME", string.Empty);
        MonoSingleton<AudioManager>.ins.PlayBGM("BGM_Login");

        // Fills the hidden label with three localized strings for each index from 1 to 6, at a
        // line width of 960.
        m_lbHidden.lineWidth = 960;
        for (int i = 1; i <= 6; i++)
        {
            m_lbHidden.text += Localization.instance.Get("PVPMAID_STONE" + i + "_DESC");
            m_lbHidden.text += Localization.instance.Get("maidP_100" + i);
            m_lbHidden.text += Localization.instance.Get("maidP_200" + i);
        }

        m_lbVersion.text = "Ver 1.4.0";
        // The bottom bar stays visible only in the CN region.
        if(StaticConfigure.APP_REAGION != "CN")
        {
            m_bottomBar.SetActive(false);
        }
    }

    void OnBGClicked()
    {
        // Stops any earlier login run so that two coroutines never wait on the same flag.
        StopAllCoroutines();
        StartCoroutine(RadicalRoutine.Run(LoginCoroutine()));
    }

    //登录流程
    IEnumerator LoginCoroutine()
    {
        m_waiting = true;
        if (Singleton<GameDefine>.ins.MOBAGE)
        {
           // Until platform login has finished, the click does nothing.
           if( !MobageClient.Instance.LoginCompleteFlag)
                yield break;

            Singleton<MenuConnecting>.ins.Show();
            MobageClient.Instance.StartConnect(delegate()
            {
                m_waiting = false;
            });

            // StartConnect's callback clears the flag; the coroutine polls once per frame until
            // then.
            while (m_waiting)
                yield return null;

            Singleton<MenuConnecting>.ins.Hide();

            ServerInfo[] serversInfo = MobageClient.Instance.ServersInfo;

            Debug.LogWarning(serversInfo.ToJSonString());

            // Set again so the next wait lasts until OnLogin.
            m_waiting = true;
            m_tabServerList.isChecked = true;

            //We have selected one server from server list
            string selectServer = PlayerPrefs.GetString("SELECTED_SERVER");
            // A saved server id is used only if it is found in the current list; otherwise the
            // label and the gate address stay unchanged.
            if (!string.IsNullOrEmpty(selectServer))
            {
                if(SetIPAndPortFromServersList(selectServer))
                {
                    ServerInfo serverInfo = MobageClient.Instance.GetServerInfoFromId(selectServer);
                    m_curServerName = serverInfo.name;
                    m_lbServerName.text = m_curServerName;
                    m_curServerId = selectServer;
                }
            }
            else
            {
                ServerInfo serverInfoLatest = MobageClient.Instance.GetLatestServerInfo();

                string serverIdLatest = string.Empty;
                string serverNameLatest = string.Empty;
                if(serverInfoLatest != null)
                {
                    serverIdLatest = serverInfoLatest.id;
                    serverNameLatest = serverInfoLatest.name;
                }

                if (SetIPAndPortFromServersList(serverIdLatest))
                {
                    m_lbServerName.text = serverNameLatest;
                    m_curServerName = serverNameLatest;
                }

                // With no latest server, the user id picks a server by modulo. Example: id 10 with
                // 4 servers gives index 2. An id that does not parse, or that overflows int,
                // becomes 0 and picks the first server.
                if( serverInfoLatest == null )
                {
                    //Default server selection according to user id
                    string strMobageUserId = MobageClient.Instance.UserId;
                    int tmpMobageUserId;
                    int intMobageUserId = int.TryParse(strMobageUserId, out tmpMobageUserId) ? tmpMobageUserId : 0;
                    int index = (serversInfo != null && serversInfo.Length > 0) ? intMobageUserId % serversInfo.Length : 0;

                    string serverName = string.Empty;
                    string serverId = string.Empty;
                    if (serversInfo != null && serversInfo.Length > 0)
                    {
                        ServerInfo tmpServerInfo = MobageClient.Instance.ServersInfo[index];
                        serverName = tmpServerInfo.name;
                        serverId = tmpServerInfo.id;
                    }

                    if (SetIPAndPortFromServersList(serverId))
                    {
                        m_lbServerName.text = serverName;
                        m_curServerName = serverName;
                    }
                }
            }
            // Waits for OnLogin, which also stores the chosen server id.
            while (m_waiting)
            {
                yield return null;
            }

            SingletonProvider<Global>.Instance.m_loginNameIsMobageId = true;
        }
        else
        {
            m_tabUsrPwd.isChecked = true;
            while (m_waiting)
            {
                yield return null;
            }
            // Saved only after the button press, so Start can fill in the name next time.
            PlayerPrefs.SetString("CK_USER_NAME", m_inUserName.text);
        }

        // Both branches end here; the game-server connection starts only after the bundle and
        // configure checks succeed.
        CheckBundleVersion();
    }

    private void OnSelectServer()
    {
        // Offers the server names with the current one preselected; the choice comes back through
        // OnServerChanged.
        Singleton<MenuPopupWheel>.ins.Show(MobageClient.Instance.ServersName,
                                        m_curServerName,
                                        OnServerChanged);
    }

    private void OnServerChanged(string serverName)
    {
        ServerInfo tmpServerInfo = MobageClient.Instance.GetServerInfoFromName(serverName);
        // An unknown name changes nothing.
        if(tmpServerInfo != null)
        {
            string serverId = tmpServerInfo.id;

            if (SetIPAndPortFromServersList(serverId))
            {
                m_lbServerName.text = tmpServerInfo.name;
                m_curServerName = tmpServerInfo.name;
                m_curServerId = serverId;
            }
        }

    }

    //From server list of mobage configuration
    private bool SetIPAndPortFromServersList(string server_id)
    {
        // Writes the matching server's ip and port into GameDefine and returns whether any id
        // matched. A port that does not parse keeps the previous port. A null list or an empty id
        // returns false and changes nothing. The loop does not stop at a match, so with duplicate
        // ids the last match wins.
        bool succeedIndicator = false;
        if (MobageClient.Instance.ServersInfo != null && !string.IsNullOrEmpty(server_id))
        {
            int tmpGatePort = 0;
            for (int i = 0; i < MobageClient.Instance.ServersInfo.Length; i++)
            {
                ServerInfo tmpServerInfo = MobageClient.Instance.ServersInfo[i];
                if (tmpServerInfo.id == server_id)
                {
                    //Set game server ip and port according to mobage server configuration
                    Singleton<GameDefine>.ins.GATE_IP = tmpServerInfo.ip;
                    Singleton<GameDefine>.ins.GATE_PORT = int.TryParse(tmpServerInfo.port, out tmpGatePort) ? tmpGatePort : Singleton<GameDefine>.ins.GATE_PORT;
                    succeedIndicator = true;
                }
            }
        }

        return succeedIndicator;
    }

    void OnLogin()
    {
        // On the user-name tab, the first press releases the waiting coroutine; a later press,
        // once the coroutine has moved on, reruns the bundle check directly.
        if (m_tabUsrPwd.isChecked)
        {
            if (m_waiting)
            {
                m_waiting = false;
            }
            else
            {
                CheckBundleVersion();
            }
        }
        else if(m_tabServerList.isChecked)
        {
            //We have selected one server from server list
            PlayerPrefs.SetString("SELECTED_SERVER", m_curServerId);

            // Same as the user-name tab, after saving the current server id for the next login.
            if(m_waiting)
            {
                m_waiting = false;
            }
            else
            {
                CheckBundleVersion();
            }
            
            SingletonProvider<Global>.Instance.m_loginNameIsMobageId = true;
        }
    }

    void OnLogIn(SimpleJson.JsonObject data)
    {

        // A null or error reply goes to OnFailed, which disconnects and shows a failure box.
        if (data == null || ErrorCodeExtension.IsError(data))
        {
            OnFailed();
            return;
        }
        // The announcement is queued before any message added later in the login chain.
        Singleton<MenuLobby>.ins.m_loginMessage.Add(new LoginMessage() { m_message = "_announce" });
        SimpleJson.JsonObject json = new SimpleJson.JsonObject();
        json.Add("playerid", 0);

        // Continues the chain: the reply goes to OnGetFPEX, which then requests the login info.
        MonoSingleton<WWWConnect>.ins.Request("area.friendHandler.getFPEX",
                                              json,
                                              E_SignalType.OnGetFPEX,
                                              OnGetFPEX);
    }
    void OnGetFPEX(SimpleJson.JsonObject data)
    {
        object value;
        // An error reply or a missing fpEX only skips the message; the chain still goes on to
        // getLoginInfo.
        if (!ErrorCodeExtension.IsError(data))
            if (data.TryGetValue("fpEX", out value))
            {
                int fpEx = System.Convert.ToInt32(value);
                if (fpEx > 0)
                {
                    //フレンドポイント×を交換することができます。
                    Singleton<MenuLobby>.ins.m_loginMessage.Add(new LoginMessage() { m_message = string.Format(Localization.instance.Get("MSG_FP"), fpEx) });
                }
            }
       
        SimpleJson.JsonObject json = new SimpleJson.JsonObject();
        json.Add("playerid", 0);

        MonoSingleton<WWWConnect>.ins.Request("area.playerHandler.getLoginInfo",
                                              json,
                                              E_SignalType.OnGetLoginInfo,
                                              OnGetLoginInfo);
    }
    void HintMonthlyRemainingTime()
    {
        var countdown = Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.MonthlyCountdown;
        // Warns only while the monthly term is still running and fewer than three days remain.
        // Example: 2 days 5 hours qualifies, while 0 seconds or 4 days does not.
        if (countdown.TotalSeconds > 0 && countdown.TotalDays < 3)
        {
            Singleton<MenuLobby>.ins.m_loginMessage.Add(new LoginMessage()
            {
                m_message = string.Format(Localization.instance.Get("MSG_Monthly"), countdown.LocalizedShortString()),
                m_onClose = (f) =>
                {
                    // When the close callback passes true, the store opens on the monthly payment
                    // tab.
                    if (f)
                    {
                        Singleton<MenuStore>.ins.Show(null, (int)EClickStatus.ClickPayMonth);
                    }
                }
            });
        }
    }
    void OnGetLoginInfo(SimpleJson.JsonObject data)
    {
        object value;
        if (!ErrorCodeExtension.IsError(data))
            if (data.TryGetValue("maidnpc", out value))
            {
                // Any parse or lookup failure is swallowed, so the lobby is still reached.
                try
                {

                    var maidnpc = SerializerExtension.FromJSonString<RespGetMaidNPC>(value.ToString());
                    // Reports only when at least one guard battle took place. Example: 2 wins and
                    // 1 loss put a total of 3 and wins of 2 into the message.
                    if (maidnpc != null && maidnpc.nSucceed + maidnpc.nFailed > 0)
                    {
                        var npc = StaticConfigure.ins.battlenpcs.Find(x => x.id == maidnpc.nMaidID);
                        if (npc != null)
                            Singleton<MenuLobby>.ins.m_loginMessage.Add(new LoginMessage() { m_message = string.Format(Localization.instance.Get("MSG_PVPGuard"), Localization.instance.Get(npc.name), maidnpc.nSucceed + maidnpc.nFailed, maidnpc.nSucceed) });

                    }
                }
                catch { }
            }
        Debug.Log("CALL >>> GoToLobby");


        // Queued before GoToLobby so the hint is among the lobby's login messages.
        HintMonthlyRemainingTime();
        GoToLobby();
    }

    void OnRegister(SimpleJson.JsonObject data)
    {
        // The connecting overlay is hidden on both paths; on success the menu is unloaded and the
        // tutorial state begins.
        if (data.StandardErrorHandler())
        {
            Singleton<MenuConnecting>.ins.Hide();
            return;
        }

        Singleton<MenuConnecting>.ins.Hide();
        Unload();

        MonoSingleton<GameStateManager>.ins.ChangeToState(typeof(GS_Tutorial));
    }

    void OnFailed()
    {
        MonoSingleton<WWWConnect>.ins.Disconnect();
        Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("ERR_ConnectFail"), string.Empty, UIWidget.Pivot.Center, null);
        Singleton<MenuConnecting>.ins.Hide();
    }

    public void GoToLobby()
    {
        // Hides the overlay and unloads the login menu before the state change.
        Singleton<MenuConnecting>.ins.Hide();

        Unload();
        MonoSingleton<GameStateManager>.ins.ChangeToState(typeof(GS_Lobby));
    }

    private void DoConnect()
    {
        //Mobage platform logic, Login with user id as user name and 1234 as password
        if (Singleton<GameDefine>.ins.MOBAGE)
        {
            ConnectGameServer(MobageClient.Instance.UserId, "1234");
        }
        else
        {
            ConnectGameServer(m_inUserName.text, m_inPassword.text);
        }
        // Extra localization starts loading right after the connect call, using the configure file
        // just loaded.
        LoadAdditionalLocalization();
    }

    #region Check Bundle
    /// <summary>
    /// Describes one file pair: the data file and its version file, the latest fetch result, and
    /// callbacks for success, final failure and downloaded bytes.
    /// </summary>
    private class FileVersionController
    {
        public string dataFileName;
        public string versionFileName;

        public E_GetBundleResult result;
        public Action onOK;
        public Action onError;
        public Action<byte[]> onGetData;
    }

    /// <summary>
    /// First stage of the file check; its OK path starts CheckConfigureVersion.
    /// </summary>
    public void CheckBundleVersion()
    {
        Singleton<MenuConnecting>.ins.Show();
        m_retryTimes = 0;

        FileVersionController fvc = new FileVersionController();
        fvc.dataFileName = "BundleInfo.bytes";
        fvc.versionFileName = "BundleVersion.txt";
        fvc.onOK = OnBundleVersionOK;
        fvc.onError = () =>
        {
            Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("ERR_ConnectFail"), string.Empty, UIWidget.Pivot.Center, null);
            Singleton<MenuConnecting>.ins.Hide();
        };
        // The bytes are parsed as protobuf BundleInfo before anything is written, so a parse
        // failure writes neither file and only logs a warning; OnBundleVersionOK still follows.
        fvc.onGetData = (bytes) =>
        {
            try
            {
                string path = CKResMgr.BUNDLE_LOCAL_PATH_ROOT + fvc.dataFileName;
                string versionPath = CKResMgr.BUNDLE_LOCAL_PATH_ROOT + fvc.versionFileName;
                BundleInfo info = bytes.FromProtoBuff<BundleInfo>();
                File.WriteAllBytes(path, bytes);
                File.WriteAllText(versionPath, info.version.ToString());
                MonoSingleton<CKResMgr>.ins.CurBundleInfo = info;
            }
            catch (Exception e)
            {
                Debug.LogWarning("BundleInfo format error.\n" + e.ToString());
            }
        };
        StartCoroutine(RadicalRoutine.Run(_GetBundleVersion(fvc, OnCheckBundleVersion)));
    }

    private void OnBundleVersionOK()
    {
        CheckConfigureVersion();
    }

    private void LoadAdditionalLocalization()
    {
        // Mode 1 reads the raw bytes of a .txt file; any other mode loads a .unity3d bundle and
        // appends its TextAsset.
        if (StaticConfigure.ins.playerAttr.localizationMode == 1)
        {
            MonoSingleton<CKResMgr>.ins.AsyncLoad("LocalizationAdditional/" + Localization.instance.currentLanguage, (mono_res) =>
            {
                if (mono_res.m_bytes == null)
                {
                    Debug.LogWarning("Faild to load additional localization file.");
                    return;
                }
                Localization.instance.Append(mono_res.m_bytes);
            }, fileFormat: ".txt");
        }
        else
        {
            MonoSingleton<CKResMgr>.ins.AsyncLoad("LocalizationAdditional/" + Localization.instance.currentLanguage, (mono_res) =>
            {
                TextAsset script = mono_res.m_obj as TextAsset;
                Localization.instance.Append(script);
            }, fileFormat: ".unity3d");
        }
    }


    #region Configure
    /// <summary>
    /// Configure直接取得
    /// </summary>
    public void CheckConfigureVersion()
    {
        // Second stage, after the bundle info; resetting the count gives this check its own retry.
        m_retryTimes = 0;

        FileVersionController fvc = new FileVersionController();
        fvc.dataFileName = "Configure.bytes";
        fvc.versionFileName = "ConfigureVersion.txt";
        // On OK the cached configure file is loaded from disk; if that fails it is only logged,
        // and DoConnect still runs.
        fvc.onOK = () =>
        {
            try
            {
                string path = CKResMgr.BUNDLE_LOCAL_PATH_ROOT + fvc.dataFileName;
                StaticConfigure.CreateByBytes(File.ReadAllBytes(path));
                Debug.Log("StaticConfigure created: " + StaticConfigure.ins.version);
            }
            catch (Exception e)
            {
                Debug.LogWarning("StaticConfigure format error.\n" + e.ToString());
            }

            DoConnect();
        };
        fvc.onError = () =>
        {
            Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("ERR_ConnectFail"), string.Empty, UIWidget.Pivot.Center, null);
            Singleton<MenuConnecting>.ins.Hide();
        };
        fvc.onGetData = (bytes) =>
        {
            try
            {
                string path = CKResMgr.BUNDLE_LOCAL_PATH_ROOT + fvc.dataFileName;
                string versionPath = CKResMgr.BUNDLE_LOCAL_PATH_ROOT + fvc.versionFileName;
                // Parsed before writing, so an invalid download is logged and neither file is
                // written.
                StaticConfigure.CreateByBytes(bytes);
                File.WriteAllBytes(path, bytes);
                File.WriteAllText(versionPath, StaticConfigure.ins.version.ToString());
            }
            catch (Exception e)
            {
                Debug.LogWarning("StaticConfigure format error.\n" + e.ToString());
            }
        };
        StartCoroutine(RadicalRoutine.Run(_GetBundleVersion(fvc, OnCheckBundleVersion)));
    }
    #endregion Configure

    private void OnCheckBundleVersion(FileVersionController fvc)
    {
        // Drives the chain: Update fetches the data file and Retry fetches the version again after
        // the server switch. Both report back here until the result is OK or Error.
        switch (fvc.result)
        {
            case E_GetBundleResult.OK:
                fvc.onOK();
                break;
            case E_GetBundleResult.Update:
                StartCoroutine(RadicalRoutine.Run(_GetBundleInfo(fvc, OnCheckBundleVersion)));
                break;
            case E_GetBundleResult.Retry:
                StartCoroutine(RadicalRoutine.Run(_GetBundleVersion(fvc, OnCheckBundleVersion)));
                break;
            default:
                fvc.onError();
                break;
        }
    }

    private IEnumerator _GetBundleVersion(FileVersionController fvc, Action<FileVersionController> callback)
    {
        string url = CKResMgr.BUNDLE_SERVER_PATH_ROOT + fvc.versionFileName;
        string localPath = CKResMgr.BUNDLE_LOCAL_PATH_ROOT + fvc.versionFileName;
        CKWWW ckwww = new CKWWW(url, 20);
        yield return ckwww;
        WWW www = ckwww.WWWData;
        // On the first failure the bundle server is switched and Retry is reported; a second
        // failure reports Error.
        if (www == null || !www.isDone || (www.error != null))
        {
            if (m_retryTimes < 1)
            {
                m_retryTimes++;
                CKResMgr.ChangeBundleServer();
                Debug.Log("E_GetBundleResult.Retry");
                fvc.result = E_GetBundleResult.Retry;
                callback(fvc);
            }
            else
            {
                Debug.Log("E_GetBundleResult.Error");
                fvc.result = E_GetBundleResult.Error;
                callback(fvc);
            }
            yield break;
        }
        // A missing or unreadable local version file leaves the text "null", so Update follows
        // unless the server text is the same.
        string localBundleVersion = "null";
        if (File.Exists(localPath))
        {
            try
            {
                localBundleVersion = File.ReadAllText(localPath);
            }
            catch (Exception e)
            {
                Debug.LogWarning("BundleVersion format error.\n" + e.ToString());
            }
        }
        // Compares exact text, so any difference, including whitespace, counts as a new version,
        // not only a higher one.
        if (localBundleVersion != www.text)
        {
            Debug.Log("E_GetBundleResult.Update");
            fvc.result = E_GetBundleResult.Update;
            callback(fvc);
        }
        else
        {
            Debug.Log("E_GetBundleResult.OK");
            fvc.result = E_GetBundleResult.OK;
            callback(fvc);
        }
    }

    private IEnumerator _GetBundleInfo(FileVersionController fvc, Action<FileVersionController> callback)
    {
        string url = CKResMgr.BUNDLE_SERVER_PATH_ROOT + fvc.dataFileName;
        string localPath = CKResMgr.BUNDLE_LOCAL_PATH_ROOT + fvc.dataFileName;
        string localVersionPath = CKResMgr.BUNDLE_LOCAL_PATH_ROOT + fvc.versionFileName;
        CKWWW ckwww = new CKWWW(url, 20);
        yield return ckwww;
        WWW www = ckwww.WWWData;
        if (www == null || !www.isDone || (www.error != null))
        {
            // A failed data download reports Update once more, which fetches it again; this uses
            // up the single shared retry.
            if (m_retryTimes < 1)
            {
                m_retryTimes++;
                Debug.Log("E_GetBundleResult.Update");
                fvc.result = E_GetBundleResult.Update;
                callback(fvc);
            }
            else
            {
                Debug.Log("E_GetBundleResult.Error");
                fvc.result = E_GetBundleResult.Error;
                callback(fvc);
            }
            yield break;
        }
        // Creates the local folder before onGetData writes into it.
        if (!Directory.Exists(CKResMgr.BUNDLE_LOCAL_PATH_ROOT))
        {
            Directory.CreateDirectory(CKResMgr.BUNDLE_LOCAL_PATH_ROOT);
        }
        fvc.onGetData(www.bytes);
        Debug.Log("E_GetBundleResult.OK");
        fvc.result = E_GetBundleResult.OK;
        callback(fvc);
    }
    #endregion


    public void ConnectGameServer(string user_name, string password)
    {
        Debug.Log("FUN >>> ConnectGameServer");

        // Reply handlers: OnLogIn for a login, OnRegister for a registration, OnFailed for a
        // failed connection.
        MonoSingleton<WWWConnect>.ins.Connect(user_name, password, OnLogIn, OnRegister, OnFailed);

        Debug.Log("FUN_END >>> ConnectGameServer");
    }
}
