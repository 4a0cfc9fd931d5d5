/*
 * Drives login, an OAuth-style credential exchange with an auth server over Pomelo, and in-app
 * billing through the Mobage platform, keeping one instance alive across scenes. StartConnect
 * clears the step flags and starts waiting coroutines that form a chain: the socket connection
 * requests a temporary token, whose reply lets MyAuthToken ask Mobage to authorize it. The
 * verifier from AuthOnSuccess is then sent back for token credentials, and that reply stores the
 * gate address and server list and sets m_runCompleteFlag, which runs the caller's callback.
 * Several platform callbacks just queue error keys or set flags, and Update turns these into
 * dialogs or the billing confirmation request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;
using Pomelo.DotNetClient;
using AddDashBoardCallBackLib;
using AddLoginCallBackLib;
using AddWallPostCallBackLib;
using AuthCallBackLib;
using BankTranCmpCallBackLib;
using BankTranDlgCmpCallBackLib;
using DialogCompleteCallBackLib;
using PeopleUserCallBackLib;

public class MobageClient : MonoBehaviour
{
  /// <summary>
  /// Seconds each credential request may take before its timeout coroutine shows an error.
  /// </summary>
  private const int m_requestTimeLine = 10;

  /// <summary>
  /// Set only by the first instance's Awake; later instances destroy themselves before reaching
  /// that line.
  /// </summary>
  private static MobageClient m_instance;

  private int MBGbuttonX;

  private int MBGbuttonY;

  public GUISkin customSkin;

  /// <summary>
  /// Built from the token-credential reply and sent as oauthTokens with every billing confirmation.
  /// </summary>
  private JsonObject m_AuthUsedTransaction;

  public static MobageClient Instance
  {
    get
    {
      return m_instance;
    }
  }

  public string UserId
  {
    get
    {
      return mUserID;
    }
  }

  public string UserName
  {
    get
    {
      return mUserName;
    }
  }

  public JsonObject AuthUsedTransaction
  {
    get
    {
      return m_AuthUsedTransaction;
    }
  }

  public E_ConnectionState State
  {
    get
    {
      // A null client counts as Local; Online needs a client that is not closed.
      if (m_pomeloClient != null && !m_pomeloClient.Closed())
      {
        return E_ConnectionState.Online;
      }
      else
      {
        return E_ConnectionState.Local;
      }
    }
  }

  public static bool RunCompleteFlag { get { return m_runCompleteFlag; } }
  public bool LoginCompleteFlag { get { return m_loginCompleteFlag; } }
  public ServerInfo[] ServersInfo { get { return m_serversInfo; } }
  public string[] ServersName { get { return m_serversName; } }

  private PomeloClient m_pomeloClient;
  private bool m_connectFlag = false;
  
  private string m_temporaryCredential;
  private bool m_RequestTemporaryCredentialCompleteFlag = false;

  private bool m_authSuccessFlag = false;
  private string m_verifier;

  private JsonObject m_joRequestTemporaryCredentialResponse;

  /// <summary>
  /// Static, so it is shared by every instance and read through RunCompleteFlag; StartConnect
  /// clears it and a fully handled token-credential reply sets it.
  /// </summary>
  private static bool m_runCompleteFlag = false;

  private string m_transactionId;
  private string m_announceString;
  private string m_transactionString;

  string mUserID = string.Empty;
  string mUserName = string.Empty;

  bool m_transactionDlgCompleteFlag = false;
  /// <summary>
  /// Purchase catalogue read from StaticConfigure in Awake; CreateTransaction looks items up here
  /// by id.
  /// </summary>
  ItemInPurcaseConfigure[] m_itemsInPurcase;

  int MBGbuttonW;
  int MBGbuttonH;

  System.Action m_onConnectEnd;

  bool m_loginCompleteFlag = false;

  ServerInfo[] m_serversInfo;
  string[] m_serversName;
  
  /// <summary>
  /// Error keys queued by platform callbacks; Update shows one per frame.
  /// </summary>
  Queue<string> m_errorMsg;

  uint m_lastReqId;
  uint m_currentReqId;
  
	void Awake()
	{
    // Counts MobageClient instances made so far; any instance past the first destroys its object
    // and returns before registering listeners or setting m_instance.
    Global.Instance.m_mobageCallbackNumber++;
    if (Global.Instance.m_mobageCallbackNumber > 1)
    {
      GameObject.Destroy(this.gameObject);
      return;
    }

    m_instance = this;

    // 画面解像度を取得
    int scrW = Screen.width;
    int scrH = Screen.height;

    // ボタンサイズを計算
    double buttonSize;
    // The smaller screen side sets the button size, scaled and clamped to 40..80: a 1280x720
    // screen gives 720 * 0.11875 = 85.5, cut to 80; a 480x320 screen gives 38, raised to 40.
    if (scrW > scrH)
    {
      buttonSize = scrH;
    }
    else
    {
      buttonSize = scrW;
    }

    buttonSize = buttonSize * (double)0.11875;
    if (buttonSize > 80)
    {
      buttonSize = 80;
    }

    if (buttonSize < 40)
    {
      buttonSize = 40;
    }

    MBGbuttonW = (int)buttonSize;
    MBGbuttonH = (int)buttonSize;

    /*****************add login listener********************/
    Debug.Log("CALL >>> addLoginListener");
    // Listeners are registered only by the surviving instance, and DontDestroyOnLoad below keeps
    // that instance for later scenes.
    MobagePlatform.addLoginListener(LoginComplete, LoginRequired, LoginCancel, LoginError);

    MobagePlatform.addDashBoardListener(DashBoardCompOnDismiss);
    m_itemsInPurcase = StaticConfigure.ins.itemsInPurcase;
    DontDestroyOnLoad(this.gameObject);

    m_errorMsg = new Queue<string>();
  }

  void Update()
  {
    // Set by the transaction callbacks; the confirmation request is sent here on the next Update
    // and the flag is cleared afterwards.
    if (m_transactionDlgCompleteFlag)
    {
      RequestTransaction();
      m_transactionDlgCompleteFlag = false;
    }
    if (m_errorMsg.Count > 0)
    {
      // Only one queued error is shown per frame, and every key, including unknown ones, hides the
      // connecting screen and shows the same ERR_-2000 message.
      string strMsg = m_errorMsg.Dequeue();
      switch (strMsg)
      {
        case "loginerror":
          MenuConnecting.ins.Hide();
          MenuMessageBox.ins.Show(Localization.instance.Get("ERR_-2000"),
                                  string.Empty,
                                  UIWidget.Pivot.Center,
                                  null);
          break;

        case "loginrequired":
          MenuConnecting.ins.Hide();
          MenuMessageBox.ins.Show(Localization.instance.Get("ERR_-2000"),
                                  string.Empty,
                                  UIWidget.Pivot.Center,
                                  null);
          break;
        
        case "logincancel":
          MenuConnecting.ins.Hide();
          MenuMessageBox.ins.Show(Localization.instance.Get("ERR_-2000"),
                                  string.Empty,
                                  UIWidget.Pivot.Center,
                                  null);
          break;
          
        case "authonerror":
          MenuConnecting.ins.Hide();
          MenuMessageBox.ins.Show(Localization.instance.Get("ERR_-2000"),
                                  string.Empty,
                                  UIWidget.Pivot.Center,
                                  null);
          break;

        case "requesttokencredential":
          MenuConnecting.ins.Hide();
          MenuMessageBox.ins.Show(Localization.instance.Get("ERR_-2000"),
                                  string.Empty,
                                  UIWidget.Pivot.Center,
                                  null);
          break;

        default:
          MenuConnecting.ins.Hide();
          MenuMessageBox.ins.Show(Localization.instance.Get("ERR_-2000"),
                                  string.Empty,
                                  UIWidget.Pivot.Center,
                                  null);
          break;
      }
    }
  }

  public void LoginComplete(string userID)
  {
    print("CKApp; at C# LoginComplete:" + userID);
    m_loginCompleteFlag = true;
    mUserID = userID;

    // The user fetch completes through callbacks, so UserName stays empty until
    // getCurrentUserOnSuccess runs.
    getCurrentUser();

    // Position 1 is sent to the platform as "2" by updateMenubarPosition.
    updateMenubarPosition(1);    
  }

  IEnumerator MyAuthToken()
  {
    // The flag is set only after m_temporaryCredential is stored. If the reply fails, the flag
    // stays false and this loop waits until the next StartConnect stops it.
    while (!m_RequestTemporaryCredentialCompleteFlag)
    {
      yield return null;
    }
    Debug.Log("CALL >>> authorizeToken");
    if (m_temporaryCredential != null && m_temporaryCredential.Length > 0)
    {
      authorizeToken(m_temporaryCredential);
    }
  }
  public void DoMyAuthToken()
  {
    StartCoroutine(MyAuthToken());
  }

  public void LoginRequired()
  {
    print("CKApp; at C# LoginRequired:");
    m_errorMsg.Enqueue("loginrequired");
  }

  public void LoginCancel()
  {
    print("CKApp; at C# LoginCancel :: " + "");
    m_errorMsg.Enqueue("logincancel");
  }

  public void LoginError(MobageError error)
  {
    print("CKApp; at C# LoginError :: " + error.description);
    m_errorMsg.Enqueue("loginerror");
    // Cleared so that LoginCompleteFlag reports false after a failed login.
    m_loginCompleteFlag = false;
  }

  public void getCurrentUserOnSuccess(MobageUser user)
  {
    print("CKApp; at C# getCurrentUserOnSuccess :: " + user.nickname + user.id);
    // Keeps displayName, not the nickname printed in the log.
    mUserName = user.displayName;
  }

  public void getCurrentUserOnError(MobageError error)
  {
    print("CKApp; at C# getCurrentUserOnError :: " + error.description);
  }

  void getCurrentUser()
  {
    // Fields asked of the platform for the current user; only displayName is kept.
    List<string> fields = new List<string>();
    fields.Add("id");
    fields.Add("age");
    fields.Add("displayName");
    fields.Add("thumbnailUrl");
    fields.Add("hasApp");
    MobagePeople.getCurrentUser(fields, getCurrentUserOnSuccess, getCurrentUserOnError);
  }

  public void DashBoardCompOnDismiss()
  {
    print("CKApp; at C# DashBoardCompOnDismiss :: ");
  }

  /// <summary>
  /// Holds the last visibility string sent to the platform, "TRUE" or "FALSE".
  /// </summary>
  string key_MenubarVisibility = "TRUE";
  public void setMenubarHidden()
  {
    key_MenubarVisibility = "FALSE";
    MobageCNService.setMenubarVisibility(key_MenubarVisibility);
  }

  public void setMenubarShown()
  {
    key_MenubarVisibility = "TRUE";
    MobageCNService.setMenubarVisibility(key_MenubarVisibility);
  }

  /************************************************************/

  public void StartConnect(System.Action onConnectEnd)
  {
    // The waiters of an earlier attempt that failed or stalled would run again on this one's success.
    StopAllCoroutines();
    // Flags are cleared before the waiters start. Each waiter's first check runs inside
    // StartCoroutine, so a flag left true by an earlier run would let it pass at once.
    m_connectFlag = false;
    m_RequestTemporaryCredentialCompleteFlag = false;
    m_authSuccessFlag = false;
    m_runCompleteFlag = false;

    DoWaitConnectComplete();

    DoMyAuthToken();

    DoSendVerifier();

    DoWaitMobageRunComplete();

    // Assigned after WaitMobageRunComplete starts; that waiter yields on the cleared flag before
    // it ever reads the callback.
    m_onConnectEnd = onConnectEnd;
    StartCoroutine(_Connect());
  }

  IEnumerator _Connect()
  {
    // Waits one frame and then two seconds before opening the socket.
    yield return null;
    yield return new WaitForSeconds(2f);
    Connect();
  }

  void Connect()
  {
    string ip = GameDefine.ins.AUTH_IP;
    int port = GameDefine.ins.AUTH_PORT;
    // There are three cases. A missing or uninitialized client is initialized and connected, a
    // closed client is replaced by a new one, and an open client is reused and marks the
    // connection ready at once.
    if (m_pomeloClient == null)
    {
      m_pomeloClient = new PomeloClient();
    }

    if (!m_pomeloClient.bInit)
    {
      try
      {
        // On a failed init the client is dropped here, so the next Connect builds a new one.
        if (!m_pomeloClient.init(ip, port))
        {
          m_pomeloClient.disconnect();
          m_pomeloClient = null;
          Debug.Log(string.Format("connect to {0}:{1} failed", ip, port));

          MenuMessageBox.ins.Show(Localization.instance.Get("ERR_ConnectFail"),
                                  string.Empty,
                                  UIWidget.Pivot.Center,
                                  null);

          MenuConnecting.ins.Hide();
          return;
        }
      }
      catch
      {
        // Any exception from init hides the connecting screen and shows the generic error; the
        // chain's waiters stay pending.
        MenuConnecting.ins.Hide();
        MenuMessageBox.ins.Show(Localization.instance.Get("ERR_-2000"),
                                string.Empty,
                                UIWidget.Pivot.Center,
                                null);
        return;
      }
      Debug.Log(string.Format("connect to {0}:{1} successful", ip, port));
      // OnConnected sets m_connectFlag, which releases IETWaitConnectComplete.
      m_pomeloClient.connect(null, OnConnected);
    }
    else if (m_pomeloClient.Closed())
    {
      Debug.Log("pomelo client close");
      m_pomeloClient = new PomeloClient();
      try
      {
        if (!m_pomeloClient.init(ip, port))
        {
          m_pomeloClient.disconnect();
          Debug.Log(string.Format("connect to {0}:{1} failed", ip, port));

          MenuMessageBox.ins.Show(Localization.instance.Get("ERR_ConnectFail"),
                                  string.Empty,
                                  UIWidget.Pivot.Center,
                                  null);

          MenuConnecting.ins.Hide();
          return;
        }
      }
      catch
      {
        MenuConnecting.ins.Hide();
        MenuMessageBox.ins.Show(Localization.instance.Get("ERR_-2000"),
                                string.Empty,
                                UIWidget.Pivot.Center,
                                null);
        return;
      }
      Debug.Log(string.Format("connect to {0}:{1} successful", ip, port));
      m_pomeloClient.connect(null, OnConnected);
    }
    else
    {
      m_connectFlag = true;
    }
  }

  void OnConnected(JsonObject data)
  {
    Debug.Log("data is " + data.ToString());
    m_connectFlag = true;
  }

  public void DoWaitConnectComplete()
  {
    StartCoroutine(IETWaitConnectComplete());
  }

  IEnumerator IETWaitConnectComplete()
  {
    while (!m_connectFlag)
    {
      yield return null;
    }
    Debug.Log("CALL >>> RequestTemporaryCredential");
    RequestTemporaryCredential();
  }

  public void RequestTemporaryCredential()
  {
    JsonObject jo = new JsonObject();
    // The temporary-token request carries only a fixed name field.
    jo.Add("name", "unknown");
    
    try
    {
      // The returned id is kept so the timeout can unregister this request's callback.
      m_currentReqId = m_pomeloClient.DoRequest("auth.mobageHandler.requestTempToken", jo, OnRequestTemporaryCredentialComplete);      
    }
    catch (System.Net.Sockets.SocketException)
    {
      // A socket failure ends the chain here: no timeout is started, and the later waiters stay
      // pending until the next StartConnect.
      MenuConnecting.ins.Hide();
      MenuMessageBox.ins.Show(Localization.instance.Get("ERR_-2000"),
                              string.Empty,
                              UIWidget.Pivot.Center,
                              null);
      m_lastReqId = m_currentReqId;
      m_pomeloClient.IncreasingReqId();
      return;
    }

    StartCoroutine(IETRequestTemporaryCredential());
  }
  
  IEnumerator IETRequestTemporaryCredential()
  {
    // If no temporary token has arrived after 10 seconds, this shows the error and unregisters the
    // callback under m_currentReqId.
    yield return new WaitForSeconds(m_requestTimeLine);
    if (!m_RequestTemporaryCredentialCompleteFlag)
    {
      MenuConnecting.ins.Hide();
      MenuMessageBox.ins.Show(Localization.instance.Get("ERR_-2000"),
                              string.Empty,
                              UIWidget.Pivot.Center,
                              null);
      m_pomeloClient.UnRegisterCallback(m_currentReqId);
      m_lastReqId = m_currentReqId;
    }
  }

  void OnRequestTemporaryCredentialComplete(JsonObject response)
  {
    Debug.Log("FUN >>> OnRequestTemporaryCredentialComplete");

    m_lastReqId = m_currentReqId;

    // When StandardErrorHandler reports true, the reply is dropped and the completion flag stays
    // false, so the timeout shows its error.
    if (response.StandardErrorHandler())
    {
      return;
    }

    // The whole reply is kept because RequestTokenCredential later sends back its oauth_token,
    // oauth_token_secret and oauth_callback_confirmed.
    m_temporaryCredential = response["oauth_token"].ToString();
    
    m_joRequestTemporaryCredentialResponse= response;
    
    m_RequestTemporaryCredentialCompleteFlag = true;
    
  }

  void authorizeToken(string str_token)
  {
    Debug.Log("FUN >>> authorizeToken, <param>str_token = " + str_token);
    // The platform answers through AuthOnSuccess or AuthOnError.
    MobageAuth.authorizeToken(str_token, AuthOnSuccess, AuthOnError);
  }

  public void AuthOnSuccess(string verifier)
  {
    print("CKApp; at C# AuthOnSuccess :: " + verifier);
    m_verifier = verifier;
    // Set after m_verifier, so IETSendVerifier sees the verifier when it wakes.
    m_authSuccessFlag = true;
  }
  
  void DoSendVerifier()
  {
    StartCoroutine(IETSendVerifier());
  }

  IEnumerator IETSendVerifier()
  {
    while (!m_authSuccessFlag)
    {
      yield return null;
    }

    // An empty verifier shows the generic error instead of requesting token credentials.
    if (!string.IsNullOrEmpty(m_verifier))
    {
      sendVerifier(m_verifier);
    }
    else
    {
      MenuConnecting.ins.Hide();
      MenuMessageBox.ins.Show(Localization.instance.Get("ERR_-2000"),
                              string.Empty,
                              UIWidget.Pivot.Center,
                              null);
    }
  }

  void sendVerifier(string verifier)
  {
    print("sendVerifier called");
    Debug.Log("CALL >>> RequestTokenCredential, <param>verifier = " + verifier);
    RequestTokenCredential(verifier);
  }

  public void AuthOnError(MobageError error)
  {
    print("CKApp; at C# AuthOnError :: " + error.description);
    // m_authSuccessFlag stays false, so IETSendVerifier keeps waiting until the next StartConnect.
    m_errorMsg.Enqueue("authonerror");
  }

  void RequestTokenCredential(string verifier)
  {
    Debug.Log("FUN >>> RequestTokenCredential");
    JsonObject jo = new JsonObject();
    // Relies on m_joRequestTemporaryCredentialResponse, which the chain guarantees: authorization
    // starts only after the temporary-token reply has been stored.
    jo.Add("oauth_token", m_joRequestTemporaryCredentialResponse["oauth_token"]);
    jo.Add("oauth_token_secret", m_joRequestTemporaryCredentialResponse["oauth_token_secret"]);
    jo.Add("oauth_callback_confirmed", m_joRequestTemporaryCredentialResponse["oauth_callback_confirmed"]);
    jo.Add ("oauthVerifier", verifier);

    /*******Notes : ostype ；The corresponding value of the system platform table******/
    jo.Add("ostype", Global.Instance.GetDeviceOSType());
    jo.Add("version", "1.4.0");
    
    try
    {
      m_currentReqId = m_pomeloClient.DoRequest("auth.mobageHandler.requestTokenCredential", jo, OnRequestTokenCredentialComplete);
    }
    catch (System.Net.Sockets.SocketException)
    {
      MenuConnecting.ins.Hide();
      MenuMessageBox.ins.Show(Localization.instance.Get("ERR_-2000"),
                              string.Empty,
                              UIWidget.Pivot.Center,
                              null);
      m_lastReqId = m_currentReqId;
      m_pomeloClient.IncreasingReqId();
      return;
    }
    
    StartCoroutine(IETRequestTokenCredential());
  }

  IEnumerator IETRequestTokenCredential()
  {
    yield return new WaitForSeconds(m_requestTimeLine);
    // The timeout tests m_runCompleteFlag, which only a fully handled reply sets. An error reply
    // or a zero ip or port also leads to this dialog after 10 seconds.
    if (!m_runCompleteFlag)
    {
      MenuConnecting.ins.Hide();
      MenuMessageBox.ins.Show(Localization.instance.Get("ERR_-2000"),
                              string.Empty,
                              UIWidget.Pivot.Center,
                              null);
      m_pomeloClient.UnRegisterCallback(m_currentReqId);
      m_lastReqId = m_currentReqId;
    }
  }
  void OnRequestTokenCredentialComplete(JsonObject response)
  {
    Debug.Log("FUN >>> OnRequestTokenCredentialComplete");
    
    m_lastReqId = m_currentReqId;

    if (response.StandardErrorHandler())
    {
      return;
    }

    // A string "0" for ip or port is treated as no gate assigned and queues an error; the
    // remaining fields are not read.
    if (response["ip"].ToString() == "0" || response["port"].ToString() == "0")
    {
      m_errorMsg.Enqueue("requesttokencredential");
      return;
    }
    
    // The raw reply is parsed again into RequestTokenCredentialResp for typed access to the
    // tokens, contentURL and the server list.
    RequestTokenCredentialResp resp = response.ToString().FromJSonString<RequestTokenCredentialResp>();
    Debug.Log("after FromJsonString");
    
    // These three tokens become AuthUsedTransaction, which is sent with each billing confirmation.
    JsonObject joAuthUsedTransaction = new JsonObject();
    joAuthUsedTransaction.Add("oauth_token", resp.oauth_token);
    joAuthUsedTransaction.Add("oauth_token_secret", resp.oauth_token_secret);
    joAuthUsedTransaction.Add("oauth2_token", resp.oauth2_token);
    m_AuthUsedTransaction = joAuthUsedTransaction;
    
    GameDefine.ins.GATE_IP = response["ip"].ToString();
    
    // Parse throws if the port text is not an integer.
    GameDefine.ins.GATE_PORT = System.Int32.Parse(response["port"].ToString());

    string url = resp.contentURL;
    DeviceOSType platform = Global.Instance.GetDeviceOSType();
    if (!string.IsNullOrEmpty(url))
    {
      if (platform == DeviceOSType.iOS || platform == DeviceOSType.Android)
      {
        // The first bundle root is replaced only on iOS or Android, and only for a non-empty
        // contentURL.
        GameDefine.ins.BUNDLE_SERVER_PATH_ROOT_LIST[0] = url;
      }
    }
    m_serversInfo = resp.ServerList;
    // m_serversName[i] is the name of m_serversInfo[i], so both arrays share indexes.
    m_serversName = new string[m_serversInfo.Length];
    for (int i = 0; i < m_serversInfo.Length; i++)
    {
      ServerInfo si = m_serversInfo[i];
      m_serversName[i] = si.name;
    }
    
    // Set before disconnecting; it releases WaitMobageRunComplete and satisfies the token timeout.
    m_runCompleteFlag = true;

    // The auth connection is closed once its work is done; billing confirmation goes through
    // WWWConnect instead.
    m_pomeloClient.disconnect();
  }

  IEnumerator WaitMobageRunComplete()
  {
    while (!m_runCompleteFlag)
    {
      yield return null;
    }
    // A null callback is allowed, and the chain then just ends.
    if (m_onConnectEnd != null)
    {
      m_onConnectEnd();
    }
  }

  public void DoWaitMobageRunComplete()
  {
    StartCoroutine(WaitMobageRunComplete());
  }

  /**创建事务：当游戏需要和玩家进行支付交易时，调用此接口。
   *创建成功后，成功回调中会返回事务对象，该事务对象被记录在Mobage CN后台服务中，可以通过transactionId查询
   *此次交易的情况。
   *此时进行的是扣费请求
   */
  public void CreateTransaction(int item_id, System.Action action = null)
  {
    // Kept until the server confirms billing; OnRequestTransactionComplete runs it once.
    m_transactionSuccessAction = action;

    List<MobageBillingItem> billingItems = new List<MobageBillingItem>();
    MobageBillingItem billingItem;
    billingItem = new MobageBillingItem();
    billingItem.quantity = 1;
    // The item is read, filled and written back, which keeps the changes whether MobageItemData is
    // a class or a struct.
    MobageItemData itemData = billingItem.item;

    itemData.id = item_id.ToString();

    foreach (ItemInPurcaseConfigure itemconfigure in m_itemsInPurcase) 
    {
      Debug.Log ("item id is " + itemconfigure.id);    
    }

    // item_id must match an id in the catalogue, and the first matching entry supplies the cost,
    // name, description and icon URL.
    ItemInPurcaseConfigure configure
      = System.Array.Find(m_itemsInPurcase, x => x.id == item_id);

    itemData.price = configure.mCost;
    itemData.name = configure.name;
    itemData.description = configure.description;
    itemData.imageUrl = configure.iconUrl;
    billingItem.item = itemData;
      
    billingItems.Add(billingItem);
    
    string greetText = "hogehoge";
    // Success goes to BankDbtCreateOnSuccess, errors to BankDbtDlgOnError and a cancel to
    // BankDbtDlgOnCancel.
    MobageBankDebit.createTransaction(billingItems,
                                      greetText,
                                      BankDbtCreateOnSuccess,
                                      BankDbtDlgOnError,
                                      BankDbtDlgOnCancel);
  }

  public void BankDbtCreateOnSuccess(MobageTransaction transaction)
  {
    print("CKApp; at C# BankDbtCreateOnSuccess :: " + transaction);
    m_transactionId = transaction.id;
    m_announceString = "Create:" + transaction.id;
    
    // The transaction is converted to MobageTransactionData and serialized to JSON, which
    // RequestTransaction sends as bankTransaction.
    MobageTransactionData mtd = new MobageTransactionData();
    mtd.SetFrom(transaction);

    string str = mtd.ToJSonString<MobageTransactionData>();
    print("after translate, str is " + str);
    m_transactionString = str;
    
    // Only a flag is set here; Update sends the confirmation on its next frame.
    m_transactionDlgCompleteFlag = true;
  }
  
  public void BankDbtDlgOnSuccess(MobageTransaction transaction)
  {
    print("CKApp; at C# BankDbtDlgOnSuccess :: " + transaction);
    m_transactionId = transaction.id;
    m_announceString = "Continue:" + transaction.id;
    
    MobageTransactionData mtd = new MobageTransactionData();
    mtd.SetFrom(transaction);
    
    string str = mtd.ToJSonString<MobageTransactionData>();
    print("after translate, str is " + str);
    m_transactionString = str;
    
    m_transactionDlgCompleteFlag = true;
  }

  /**
   *错误码
   *403即token不正确goes into BankDbtDlgOnError, error.code equals to 403
   *500处理outlet时发生了错误goes into BankDbtDlgOnError, error.code equals to 500
   */
  public void BankDbtDlgOnError(MobageError error)
  {
    print("CKApp; at C# BankDbtDlgOnError :: " + error.description);
    m_announceString = error.description;

    // A 403 offers a relogin when the message box is clicked; a 500 or any other code only shows a
    // message.
    switch (error.code)
    {
      case 403:
      {
        MenuMessageBox.ins.Show(Localization.instance.Get("STORE_TokenInvalid"),
                                string.Empty,
                                UIWidget.Pivot.Center,
                                OnBankDbtDlgOnErrorMessageBoxClick);
        break;
      }

      case 500:
      {
        MenuMessageBox.ins.Show(Localization.instance.Get("pam_transaction_error"),
                                string.Empty,
                                UIWidget.Pivot.Center,
                                null);
        break;
      }
      
      default:
      {
        MenuMessageBox.ins.Show(Localization.instance.Get("unknown error code"),
                                string.Empty,
                                UIWidget.Pivot.Center,
                                null);
        break;
      }
    }
  }

  void OnBankDbtDlgOnErrorMessageBoxClick()
  {
    GameMain.ReLogin();
  }
  
  public void BankDbtDlgOnCancel()
  {
    print("CKApp; at C# BankDbtDlgOnCancel :: ");
    m_announceString = "BankDbtDlgOnCancel";
  }

  public void openTransaction()
  {
    MobageBankDebit.openTransaction(m_transactionId, BankDbtOnSuccess, BankDbtOnError);
  }
  public void closeTransaction()
  {
    MobageBankDebit.closeTransaction(m_transactionId, BankDbtOnSuccess, BankDbtOnError);
  }

  public void BankDbtOnSuccess(MobageTransaction transaction)
  {
    print("CKApp; at C# BankDbtOnSuccess :: " + transaction);
    m_announceString = transaction.id;
  }

  public void BankDbtOnError(MobageError error)
  {
    print("CKApp; at C# BankDbtOnError :: " + error.description);
    m_announceString = error.description;
  }

  System.Action m_transactionSuccessAction;

  void RequestTransaction()
  {
    // In the Local state nothing is sent, so the success action does not run.
    if (WWWConnect.ins.State != E_ConnectionState.Local)
    {
      JsonObject jo = new JsonObject();
      jo.Add("bankTransaction", m_transactionString);
      jo.Add("oauthTokens", AuthUsedTransaction);

      WWWConnect.ins.Request("area.mobageHandler.confirmBilling", jo, E_SignalType.OnPlayerChange, OnRequestTransactionComplete);
    }
  }

  void OnRequestTransactionComplete(JsonObject response)
  {
    // On a server error the stored action is kept and not run.
    if (response.StandardErrorHandler())
    {
      return;
    }
    Debug.Log("request transaction response is " + response.ToString());

    MenuMessageBox.ins.Show(Localization.instance.Get("STORE_BuySuccess"),
                            string.Empty,
                            UIWidget.Pivot.Center,
                            null);

    if (m_transactionSuccessAction != null)
    {
      // Cleared before it runs, so a CreateTransaction made inside the action keeps its own new
      // callback.
      System.Action action = m_transactionSuccessAction;
      m_transactionSuccessAction = null;
      action();
    }
  }
  /**********表示余额按钮(balanceButton)**********/

  public void getBalanceButton()
  {
    Debug.Log("FUN >>> getBalanceButton");
    // Toggles the balance button: it is dismissed if shown and created otherwise.
    if (MobageBalanceButton.BalanceButtonStatus)
    {
      MobageBalanceButton.DismissWithFrame();
    }
    else
    {
      // The logged frame comes from the button size; for example, 80 on 1280x720 gives x 1036, y
      // 480 and a size of 240 by 80. The button itself is created at the fixed frame 0, 200, 300,
      // 150.
      Debug.Log("balance button frame is " + new Rect(Screen.width - MBGbuttonW * 3 - 4, Screen.height - MBGbuttonH * 3,
                                    MBGbuttonW * 3, MBGbuttonH));
      MobageBalanceButton.initWithFrame(new Rect(0, 200, 300, 150));
    }

  }
  /****Keep this,it is not simulator API****/
  public void showBankUI()
  {
    MobageService.showBankUI(DialogCompOnDismiss);
  }

  public void DialogCompOnDismiss()
  {
    print("CKApp; at C# DialogCompOnDismiss :: ");
    m_announceString = "DialogCompOnDismiss";
  }

  void updateMenubarPosition( int keyPosition)
	{
    // Keys 0 and 3 are sent as the same digit, key 1 is sent as "2", key 2 is sent as "1", and
    // other keys do nothing.
    switch (keyPosition)
    {
      case 0:
        MobageCNService.setMenubarPosition("0");
        break;
        
      case 2:
        MobageCNService.setMenubarPosition("1");
        break;

      case 1:
        MobageCNService.setMenubarPosition("2");
        break;
        
      case 3:
        MobageCNService.setMenubarPosition("3");
        break;

      default:
        break;
    }
	}

  public ServerInfo GetServerInfoFromId(string id)
  {
    ServerInfo serverInfo = null;
    if (ServersInfo != null && ServersInfo.Length > 0)
    {
      // The loop does not stop at a match, so with duplicate ids the last match is returned. The
      // result is null when nothing matches or the list is empty.
      foreach (ServerInfo si in ServersInfo)
      {
        if (si.id == id)
        {
          serverInfo = si;
        }
      }
    }
    return serverInfo;
  }
  
  public ServerInfo GetServerInfoFromName(string name)
  {
    ServerInfo serverInfo = null;
    if (ServersInfo != null && ServersInfo.Length > 0)
    {
      // As with ids, the last server with this name wins, and the result is null when none match.
      foreach (ServerInfo si in ServersInfo)
      {
        if (si.name == name)
        {
          serverInfo = si;
        }
      }
    }
    return serverInfo;
  }

  public ServerInfo GetLatestServerInfo()
  {
    ServerInfo serverInfo = null;
    if (ServersInfo != null && ServersInfo.Length > 0)
    {
      foreach (ServerInfo si in ServersInfo)
      {
        // Of the servers whose status equals SERVER_STATUS.LATEST, the last one in list order is
        // returned.
        if (si.status == (int)SERVER_STATUS.LATEST)
        {
          serverInfo = si;
        }
      }
    }
    return serverInfo;
  }
}
