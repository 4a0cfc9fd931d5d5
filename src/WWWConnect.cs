/*
 * A Unity singleton that logs a player into a game server over a Pomelo client, sends requests,
 * routes messages the server pushes, and posts signed HTTP event logs. ConnectCoroutine chains the
 * connection steps: while host is empty it connects to the gateway, asks it for a connector,
 * checks the version and stores host and port. It then connects to that host, binds the push
 * handlers, sends the entry request and picks the player stage. CR_Request waits for both an ack
 * and a SignalSlot response, and CR_RequestAck waits for the ack alone. Pushed messages arrive on
 * the client's callback thread, wait in m_callbackQueue, and LateUpdate hands them to the handlers
 * on the main thread.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using Pomelo.DotNetClient;
using System.Reflection;
using SimpleJson;
using System.Text.RegularExpressions;
using System.Text;
using System.Security.Cryptography;



/// <summary>
/// Reached through MonoSingleton&lt;WWWConnect&gt;.ins. The nested request classes call its
/// Disconnect on failure, so one timed-out request drops the shared connection for every caller.
/// </summary>
public class WWWConnect : MonoSingleton<WWWConnect>
{
	/// <summary>
	/// Holds a handler and the message that triggered it. CommonRequestAction creates these on the
	/// network side, and DispatchCallbackData invokes them later on the main thread.
	/// </summary>
	private class ActionDataPair
	{
		public Action<JsonObject> m_action;			/// 回调函数
		public JsonObject m_data;			/// 回调参数

		public ActionDataPair()
		{
		}

		public ActionDataPair(Action<JsonObject> action, JsonObject data)
		{
			m_action = action;
			m_data = data;
		}
	}

	/// <summary>
	/// Holds the one client every request, Disconnect and State read. Each CR_Connect replaces it,
	/// so later requests go through the newest client.
	/// </summary>
	private class PC : Singleton<WWWConnect.PC>
	{
		public PomeloClient pc;			/// 连接pomelo服务器的客户端
	}

	/// <summary>
	/// 仅在连接成功后注册一次: 根据_r来回调不同的请求
	/// </summary>
	private bool m_isCallbacksRegistered;								/// 是否已经注册过请求
	/// <summary>
	/// Maps a route name to a WWWCallback method. RegisterRequestHandlers fills it and each
	/// ConnectCoroutine clears it first. CommonRequestAction reads it from the client's callback
	/// thread.
	/// </summary>
	private Dictionary<string, Action<JsonObject>> m_callbackDict = new Dictionary<string, Action<JsonObject>>(); /// 请求与回调函数的对应表
	/// <summary>
	/// Every Enqueue and Dequeue on this queue happens under lock on the queue itself, because the
	/// producer and consumer run on different threads.
	/// </summary>
	private Queue<ActionDataPair> m_callbackQueue = new Queue<ActionDataPair>();	/// 收到回复后放入回调队列, 不能在子线程中直接回调(Unity)
	/// <summary>
	/// An empty host means the next ConnectCoroutine goes through the gateway first. A successful
	/// gateway reply fills it, and it is cleared again only when reading that reply fails. After
	/// that, Reconnect goes straight to this host.
	/// </summary>
	public string host = string.Empty;				/// 连接主机

	private string m_userID;
	private string m_password;
	private E_PlayerStage m_stage = E_PlayerStage.Lobby;
	/// <summary>
	/// Once set, State reports Local regardless of the client. Nothing in this class clears it.
	/// </summary>
	private bool m_isLocalMode;

	/// <summary>
	/// Real-time seconds counted from when the connect or request object was built. RESP_TIME_OUT
	/// is measured from that same start, not from the ack. With 10 and 20, a response has 20 s in
	/// total, so an ack arriving at 8 s leaves 12 s for the response.
	/// </summary>
	public static float ACK_TIME_OUT = 10.0f;		/// Ack超时
	public static float RESP_TIME_OUT = 20.0f;	/// Ack成功后，Resp超时
	/// <summary>
	/// Overwritten from the gateway's "port" field and paired with host for the connector
	/// connection.
	/// </summary>
	public static int port = 0;					/// 连接端口

    /// <summary>
    /// ConnectCoroutine sends this field as-is under "guid". The device-identifier fallback lives
    /// only in the macAddress getter.
    /// </summary>
    private static string m_macAddress;
    private string DMPHost = Singleton<GameDefine>.ins.DMP_HOST;
    private int MobageAppId = 0;
    private string DMPKey = "YOUR_DMP_KEY";
    private string DMPPath = "/action";
    private string APP_VER = "1.4.0";
    /// <summary>
    /// Replaced by the gateway's "dmpenv" value on a first connect. It prefixes "a_usr" in every
    /// logged action.
    /// </summary>
    private string DMPServerId = "twcb";

    /// <summary>
    /// Seeds from the clock tick count by OR-ing its low and high 32-bit halves. The generator
    /// supplies oauth_nonce in GetDMPUrl.
    /// </summary>
    private static System.Random DMPRandom = new System.Random((int)(DateTime.Now.Ticks & 0xFFFFFFFF) | (int)(DateTime.Now.Ticks >> 32));

    /// <summary>
    /// Matches lowercase percent escapes such as "%3a". GetDMPUrl uppercases them to "%3A" before
    /// signing, so the string being signed has one fixed spelling.
    /// </summary>
    public static Regex REG_URL_ENCODING = new Regex("%[a-f0-9]{2}");
    /// <summary>
    /// Local mode wins over everything. Otherwise Online needs a client that exists and is not
    /// Closed(). If that check itself throws, the state is reported as Offline.
    /// </summary>
    public E_ConnectionState State
	{
		get
		{
			try
			{
				return m_isLocalMode ? E_ConnectionState.Local : (Singleton<PC>.ins.pc != null && !Singleton<PC>.ins.pc.Closed() ? E_ConnectionState.Online : E_ConnectionState.Offline);
			}
			catch
			{
				return  m_isLocalMode ? E_ConnectionState.Local : E_ConnectionState.Offline;
			}
		}
	}

    public E_PlayerStage Stage
    {
        get
        {
            return m_stage;
        }
    }

    public void EnterLocalMode()
    {
        // Local mode can only be entered while the game is still in its startup state; calls made
        // later are ignored.
        if (MonoSingleton<GameStateManager>.ins.CurState is GS_Startup)
        {
            m_isLocalMode = true;
        }
    }
	/// <summary>
	/// 断开链接
	/// </summary>
	public void Disconnect()
	{
		// Only a client whose bInit flag is set is told to disconnect. Any exception is swallowed,
		// so timeout and failure paths can call this whatever state the client is in.
		try
		{
			if (Singleton<PC>.ins.pc != null && Singleton<PC>.ins.pc.bInit)	
			{
				Debug.Log("Disconnect network handler");
				Singleton<PC>.ins.pc.disconnect();
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// 连接到服务器，并登陆(Or创建角色)
	/// </summary>
	/// <param name="userID">User ID.</param>
	/// <param name="password">Password.</param>
	/// <param name="onLogIn">登陆回调</param>
	/// <param name="onRegister">注册回调</param>
	/// <param name="onFail">连接失败回调</param>
	public void Connect(string userID, string password, Action<JsonObject> onLogIn, Action<JsonObject> onRegister, Action onFail)
	{
		// The credentials are kept so that Reconnect and the automatic reconnect in
		// RequestCoroutine can log in again without the caller.
		m_userID = userID;
		m_password = password;
		StartCoroutine(RadicalRoutine.Run(ConnectCoroutine(onLogIn, onRegister, onFail)));
	}

	public void Reconnect(Action<JsonObject> onLogIn, Action<JsonObject> onRegister, Action onFail)
	{
		// Uses the credentials stored by the last Connect. If host is already known, the gateway
		// step is skipped.
		StartCoroutine(RadicalRoutine.Run(ConnectCoroutine(onLogIn, onRegister, onFail)));
	}

	/// <summary>
	/// 发送请求
	/// </summary>
	/// <param name="route">服务器端路由</param>
	/// <param name="msg">要发送的数据</param>
	/// <param name="signal">超时设置</param>
	/// <param name="action">数据收到后需要进行的操作</param>
	public void Request(string route, JsonObject msg, E_SignalType signal, Action<JsonObject> action)
	{
		// The action receives the response payload on success. On send error or timeout it
		// receives null. When the ack carries an error code, it receives the ack instead.
		StartCoroutine(RadicalRoutine.Run(RequestCoroutine(route, msg, signal, action)));
	}

	/// <summary>
	/// 发送请求，仅关心Ack的请求，不能处理任何异常情况
	/// </summary>
	/// <param name="route"></param>
	/// <param name="msg"></param>
	/// <param name="action"></param>
	public void RequestAck(string route, JsonObject msg, Action<JsonObject> action)
	{
		// The action receives the ack data once it arrives, or null if sending threw. On an ack
		// timeout it is not called at all.
		StartCoroutine(RadicalRoutine.Run(RequestAckCoroutine(route, msg, action)));
	}
	
	public void HTTPGet(WWW _www , Action<WWW> _onGet)
	{
		// The string form of StartCoroutine passes only one argument, so the WWW and its callback
		// travel together in a WWWAndCallback.
		StartCoroutine ("WaitForHTTPGet", new WWWAndCallback { www = _www , onGet = _onGet});
	}

    public void HTTPPost(string url, byte[] data, Hashtable headers, Action<WWW> onPost)
	{
		// Building the WWW starts the POST at once. The coroutine only waits for it and reports
		// back.
		WWW www = new WWW (url, data, headers);  

		StartCoroutine (WaitForRequest (www, onPost));  
	}

	private void OnHTTPPost(WWW www)
	{
		// Prints "200" when the request had no error, otherwise the error text.
		Debug.Log("OnHTTPPost code : " + (www.error==null?"200":www.error));
	}

	IEnumerator WaitForRequest(WWW www, Action<WWW> reqCallback)  
	{  
		yield return www;  

		if (www.isDone && www.error  == null)  
		{   
            if (reqCallback != null)
            {
                reqCallback(www);
            }
			yield break;  
		}  
		else  
		{   
            if (reqCallback != null)
            {
                reqCallback(www);
            }
		}  
	}
	
	IEnumerator WaitForHTTPGet(WWWAndCallback wac)
	{
		// Resumes once the download ends. onGet then receives the WWW even if it failed.
		yield return wac.www;
		if (wac.onGet != null)
		{
			wac.onGet(wac.www);
		}
	}

    private class WWWAndCallback
    {
        public WWW www;
        public Action<WWW> onGet;
    }

    /// <summary>
    /// One instance is passed into successive CR_Connect and CR_RequestAck steps. The client
    /// callback writes it, and the coroutine reads it after the yield, so each step overwrites the
    /// previous result.
    /// </summary>
    private class ConnectResult
    {
        public bool result;
        public JsonObject data;

        public void Set(bool _result, JsonObject _data)
        {
            result = _result;
            data = _data;
        }
    }

    /// <summary>
    /// Starts the connection in its constructor. Any failure there is recorded at once, and
    /// finished later reports the outcome.
    /// </summary>
    private class CR_Connect : CoroutineReturn
    {
        private string m_host;
        private int m_port;
        private ConnectResult m_result;

        private float m_startTime;			/// 连接开始时间
        private bool m_isDone;					/// 收到对应回复的标志

        public CR_Connect(string host, int port, ConnectResult result)
        {
            m_host = host;
            m_port = port;
            m_result = result;

            m_startTime = Time.realtimeSinceStartup;
            m_isDone = false;

            try
            {
                // Every attempt builds a fresh client and puts it into the shared PC holder before
                // knowing whether the attempt succeeds.
                Singleton<PC>.ins.pc = new PomeloClient();

                if (!Singleton<PC>.ins.pc.init(m_host, m_port)) //初始化网络   
                {
                    Debug.Log(String.Format("connect to {0}:{1} failed", m_host, m_port));
                    m_result.Set(false, null);
                    m_isDone = true;
                    return;
                }
                else
                {
                    Debug.Log(String.Format("connect to {0}:{1} successful", m_host, m_port));
                }

                // connect returns at once. OnConnected runs later with the server's reply, unless
                // connect reports failure right away.
                if (!Singleton<PC>.ins.pc.connect(null, OnConnected))
                {
                    m_result.Set(false, null);
                    m_isDone = true;
                    return;
                }
            }
            catch
            {
                m_result.Set(false, null);
                m_isDone = true;
                return;
            }
        }

        private void OnConnected(JsonObject data)
        {
            m_result.Set(true, data);
            m_isDone = true;
            return;
        }

        public override bool finished
        {
            get
            {
                // The timeout is checked before m_isDone, so a late success still ends as a
                // failure. For example, if OnConnected ran at 10.5 s and finished is read at 10.6
                // s, the result is reset to false.
                float elapse = Time.realtimeSinceStartup - m_startTime;
                if (elapse > ACK_TIME_OUT)
                {
                    Debug.LogWarning("Ack time out: connect");
                    m_result.Set(false, null);
                    return true;
                }

                return m_isDone;
            }
            set
            {
                base.finished = value;
            }
        }
    }

    /// <summary>
    /// Sends the request and subscribes to the matching response signal in its constructor.
    /// finished settles the outcome once both have arrived or a timeout has passed.
    /// </summary>
    private class CR_Request : CoroutineReturn
    {
        /// <summary>
        /// Initialized is the only state in which finished returns false. Every other state makes
        /// finished deliver the outcome and end.
        /// </summary>
        private enum E_State
        {
            Initialized,
            SendReqError,
            AckTimeout,
            RespTimeout,
            Done,
        }

        private E_SignalType m_signal;
        private Action<JsonObject> m_action;

        private string m_route;

        private float m_startTime;			/// 连接开始时间
        private bool m_ack;					/// Ack返回值
        private JsonObject m_ackData;
        private bool m_resp;				/// Response返回值
        private JsonObject m_respData;

        private E_State m_state;

        public CR_Request(string route, JsonObject msg, E_SignalType signal, Action<JsonObject> action)
        {
            Debug.Log(">>>Request: " + route + "\n" + msg);
            m_route = route;
            m_signal = signal;
            m_action = action;

            m_startTime = Time.realtimeSinceStartup;
            m_ack = false;
            m_resp = false;
            m_state = E_State.Initialized;

            try
            {
                // If the client is missing or request throws, the signal is never registered, and
                // the state goes straight to SendReqError.
                Singleton<PC>.ins.pc.request(route, msg, OnAck);
                Singleton<SignalSlot>.ins.Register(m_signal, OnResp, true);
            }
            catch (Exception e)
            {
                Debug.LogWarning(e);
                m_state = E_State.SendReqError;
            }
        }

        private void OnAck(JsonObject data)
        {
            Debug.Log("<<<Ack: " + data.ToString());
            // The request is done only when both the ack and the response signal have arrived, in
            // either order. OnAck (network thread) and OnResp each check the other's flag under one
            // lock, so the later of the two always sees the first.
            lock (this)
            {
                m_ack = true;
                m_ackData = data;

                if (m_resp)
                {
                    m_state = E_State.Done;
                }
            }
        }

        private void OnResp(object obj)
        {
            lock (this)
            {
                m_resp = true;
                // A payload that is not a JsonObject becomes null, so the action then receives
                // null even on success.
                m_respData = obj as JsonObject;

                if (m_ack)
                {
                    m_state = E_State.Done;
                }
            }
        }

        public override bool finished
        {
            get
            {
                // The error and Done branches invoke the action and then report finished.
                if (m_state != E_State.Initialized)
                {
                    switch (m_state)
                    {
                        // Every failure drops the whole connection, unsubscribes from the signal,
                        // and gives the action null, so callers treat null as "no reply".
                        case E_State.SendReqError:
                        case E_State.AckTimeout:
                        case E_State.RespTimeout:
                            MonoSingleton<WWWConnect>.ins.Disconnect();
                            Singleton<SignalSlot>.ins.Unregister(m_signal, OnResp);

                            if (m_action != null)
                            {
                                m_action(null);
                            }
                            break;
                        case E_State.Done:
                            if (m_ackData != null)
                            {
                                // "_t" resyncs server time when present. "_n" sets hint flags, and
                                // a missing "_n" passes 0.
                                int t = m_ackData.TryGetInt("_t", -1);

                                if (t != -1)
                                {
                                    MonoSingleton<ServerTime>.ins.SyncTime(t);
                                }

                                uint hint = m_ackData.TryGetUInt("_n", 0);
                                MonoSingleton<GameHintManager>.ins.SetFlag(hint);

                                // While the game is still in GS_Startup, an ack code of 503 is
                                // rewritten to success. The request then delivers the response
                                // instead of taking the fatal path.
                                if (m_ackData.GetErrorCode() == 503
                                    && MonoSingleton<GameStateManager>.ins.CurState is GS_Startup)
                                {
                                    m_ackData["_c"] = ErrorCodeExtension.SUCCESS;
                                }

                                // A fatal ack disconnects and passes the ack itself, not a
                                // response, to the action. It then shows the localized
                                // "ERR_<code>" text, falling back to "ERR_Session", with
                                // GameMain.ReLogin as the box's callback.
                                if (m_ackData.IsError())
                                {
                                    Debug.LogWarning("Ack fatal error.");

                                    MonoSingleton<WWWConnect>.ins.Disconnect();
                                    Singleton<SignalSlot>.ins.Unregister(m_signal, OnResp);

                                    if (m_action != null)
                                    {
                                        m_action(m_ackData);
                                    }

                                    Singleton<MenuMessageBox>.ins.Show(Localization.instance.TryGet("ERR_" + m_ackData.GetErrorCode(), "ERR_Session"), string.Empty, UIWidget.Pivot.Center, GameMain.ReLogin, 10, E_ModalLayer.System);

                                    return true;
                                }
                            }

                            // On success the action receives the response signal's payload, not
                            // the ack.
                            if (m_action != null)
                            {
                                m_action(m_respData);
                            }
                            break;
                    }

                    return true;
                }
                else
                {
                    float elapse = Time.realtimeSinceStartup - m_startTime;

                    // The ack deadline is checked first. With the defaults, an acked request still
                    // lacking its response at 12 s keeps waiting, and at 21 s it becomes
                    // RespTimeout.
                    if (!m_ack && elapse > ACK_TIME_OUT)
                    {
                        Debug.LogWarning("Ack time out: " + m_route);
                        m_state = E_State.AckTimeout;
                    }
                    else
                        if (!m_resp && elapse > RESP_TIME_OUT)
                        {
                            Debug.LogWarning("Resp time out: " + m_route);
                            m_state = E_State.RespTimeout;
                        }

                    // A timeout found here returns false now. The failure branch runs on the next
                    // read of finished.
                    return false;
                }
            }
            set
            {
                base.finished = value;
            }
        }
    }

    /// <summary>
    /// Waits for the ack alone. An optional action runs on the client's callback thread right after
    /// the ack, before the coroutine resumes.
    /// </summary>
    private class CR_RequestAck : CoroutineReturn
    {
        private ConnectResult m_result;
        private Action<JsonObject> m_action;
        private Action m_actionInSubthread;

        private float m_startTime;			/// 连接开始时间
        private bool m_isDone;

        private string m_route;

        public CR_RequestAck(string route, JsonObject msg, ConnectResult result, Action<JsonObject> action, Action actionInSubthread)
        {
            m_route = route;
            m_result = result;
            m_action = action;
            m_actionInSubthread = actionInSubthread;

            m_startTime = Time.realtimeSinceStartup;
            m_isDone = false;

            try
            {
                Singleton<PC>.ins.pc.request(route, msg, OnRequestAck);
            }
            catch (Exception e)
            {
                Debug.LogWarning(e);
                m_result.Set(false, null);
                m_isDone = true;
                return;
            }
        }

        private void OnRequestAck(JsonObject data)
        {
            // Runs on the client's callback thread. It fills the shared result before m_isDone, so
            // the reader sees data once it sees done.
            m_result.Set(true, data);
            m_isDone = true;

            if (m_actionInSubthread != null)
            {
                // For the gateway query, ConnectCoroutine passes Disconnect here, so the gateway
                // connection is dropped as soon as it has answered.
                m_actionInSubthread();
            }
        }

        public override bool finished
        {
            get
            {
                // As in CR_Connect, the timeout wins over a completed ack. On timeout the result
                // turns to failure and the action is not called.
                float elapse = Time.realtimeSinceStartup - m_startTime;
                if (elapse > ACK_TIME_OUT)
                {
                    Debug.LogWarning("Ack time out: " + m_route);
                    m_result.Set(false, null);
                    return true;
                }

                if (m_isDone)
                {
                    // The action runs in the same read of finished that reports done, with the
                    // data the ack delivered.
                    if (m_action != null)
                    {
                        m_action(m_result.data);
                    }
                }

                return m_isDone;
            }
            set
            {
                base.finished = value;
            }
        }
    }

    /// <summary>
	/// 连接协程: 保证只初始化一次网络连接，若失败，则重新初始化重连
	/// </summary>
	/// <param name="onLogIn">登陆回调</param>
	/// <param name="onRegister">注册回调</param>
	/// <param name="onFail">连接失败回调</param>
    private IEnumerator ConnectCoroutine(Action<JsonObject> onLogIn, Action<JsonObject> onRegister, Action onFail)
	{

        // Every exit below hides the connecting menu again, including the failure exits.
        Singleton<MenuConnecting>.ins.Show();

        ConnectResult result = new ConnectResult();
		// The old client is dropped and the handler table reset, so the push handlers are bound
		// again to the new client after it connects.
		Disconnect();
		m_isCallbacksRegistered = false;
		m_callbackDict.Clear();

		JsonObject userMsg = new JsonObject();

        // An empty host means no connector is known yet, so the gateway must be asked first.
        bool isFirstConnect = String.IsNullOrEmpty(host);

		if (isFirstConnect)
		{
			// The gateway address comes from GameDefine, not from host and port.
			yield return new CR_Connect(Singleton<GameDefine>.ins.GATE_IP, Singleton<GameDefine>.ins.GATE_PORT, result);

			//如果连接不上 先返回
			if (!result.result)
			{
                Singleton<MenuConnecting>.ins.Hide();
                if (onFail != null)
                {
                    onFail();
                }
                yield break;
			}
		}

		userMsg["name"] = m_userID;
		userMsg["pwd"] = m_password;
        // The same userMsg is reused for the gateway query and the entry request, and "guid" is
        // added before the entry request.
        userMsg["clientVersion"] = "1.4.0";
		if (isFirstConnect)
		{
            yield return new CR_RequestAck("gate.gateHandler.queryconnector", userMsg, result, null, Disconnect);

			//如果query没有返回 先返回
			if (!result.result)
			{
                Debug.LogWarning("queryconnector error");
                Singleton<MenuConnecting>.ins.Hide();
                if (onFail != null)
                {
                    onFail();
                }
				yield break;
			}

			//连接错误
			if (result.data == null || result.data.IsError())
			{
                Debug.LogWarning("queryconnector error: " + result.data);
                Singleton<MenuConnecting>.ins.Hide();
                if (onFail != null)
                {
                    onFail();
                }
                yield break;
			}

			//access
            Debug.Log(">>> Ack " + result.data);
			string serverVersion = string.Empty;
			try
			{
                // A missing or non-string "version" throws here. The player then sees ERR_30001
                // and onFail runs.
                serverVersion =  (string)result.data["version"];
			}
			catch(Exception ex)
			{
                Debug.LogWarning(ex.ToString());

                Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("ERR_30001"), string.Empty, UIWidget.Pivot.Center, null, 10, E_ModalLayer.System);
                Singleton<MenuConnecting>.ins.Hide();
                if (onFail != null)
                {
                    onFail();
                }
				yield break;
			}
			// Only the first two version parts must match the built-in "1.4.0". So "1.4.7" is
			// accepted, while "1.5.0" and a bare "1" are rejected.
			string[] serverVersions = serverVersion.Split('.');
			string[] bundleVersions = "1.4.0".Split('.');
			if (serverVersions.Length < 2 || bundleVersions.Length < 2 
				|| serverVersions[0] != bundleVersions[0]
				|| serverVersions[1] != bundleVersions[1])
			{
				Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("ERR_30001"), string.Empty, UIWidget.Pivot.Center, null, 10, E_ModalLayer.System);
                Singleton<MenuConnecting>.ins.Hide();
                if (onFail != null)
                {
                    onFail();
                }
				yield break;
			}

			int timeoffset;
			try
			{
                // All four fields must read, or the attempt fails as a whole, and host is cleared
                // again so the next attempt asks the gateway.
                host = (string)result.data["host"];
                port = Convert.ToInt32(result.data["port"]);
                timeoffset = Convert.ToInt32(result.data["timeoffset"]);
				DMPServerId = (string)result.data["dmpenv"];
			}
			catch (Exception ex)
			{
                Debug.LogWarning(ex.ToString());
                host = string.Empty;
                Singleton<MenuConnecting>.ins.Hide();
                if (onFail != null)
                {
                    onFail();
                }
				yield break;
			}
            // Applied only after all four fields were read successfully.
            ServerTime.SetTimeOffset(timeoffset);

            //主动断开
			yield return new WaitForSeconds(2.0f);
		}

        //连接
		yield return new CR_Connect(host, port, result);

		// The connector connect shares the same timeout and result object as the gateway step.
		if (!result.result)
		{
            Singleton<MenuConnecting>.ins.Hide();
            if (onFail != null)
            {
                onFail();
            }
			yield break;
		}

		// Runs only on the first connect after each reset of m_isCallbacksRegistered, and after
		// the new client exists, so on() binds handlers to that client.
		RegisterRequestHandlers();

        userMsg["guid"] = m_macAddress;
        // The entry request is the login itself; its reply carries "_s", the stage the player is
        // in.
        yield return new CR_RequestAck("connector.entryHandler.entry",
			userMsg, result, null, null);

		//如果entry没有返回 先返回
		if (!result.result)
		{
            Singleton<MenuConnecting>.ins.Hide();
            if (onFail != null)
            {
                onFail();
            }
			yield break;
		}

		//出错
		if (result.data == null || result.data.IsError())
		{
			Debug.LogWarning("Error: " + result.data);

            Singleton<MenuConnecting>.ins.Hide();
            if (onFail != null)
            {
                onFail();
            }

            // Shown after onFail, with GameMain.ReLogin offered from the box.
            Singleton<MenuMessageBox>.ins.Show(Localization.instance.TryGet("ERR_" + result.data.GetErrorCode(), "ERR_Session"), string.Empty, UIWidget.Pivot.Center, GameMain.ReLogin, 10, E_ModalLayer.System);

			yield break;
		}

		//设置新阶段
		int nextStage = 0;
		try
		{
			// A missing or non-numeric "_s" ends the attempt through onFail.
			nextStage = Convert.ToInt32(result.data["_s"]);
		}
		catch(Exception ex)
		{
			Debug.LogWarning(ex);
            Singleton<MenuConnecting>.ins.Hide();
            if (onFail != null)
            {
                onFail();
            }
			yield break;
		}

        // The Lobby stage asks for player info. onLogIn receives that payload, or null on timeout,
        // or the ack when it carries an error.
        if (nextStage == (int)E_PlayerStage.Lobby)
        {
            m_stage = E_PlayerStage.Lobby;

            JsonObject message = new JsonObject();
            message.Add("uid", 0);
            message.Add("frommobage",SingletonProvider<Global>.Instance.m_loginNameIsMobageId ? 1 : 0);
            message.Add("ostype", (int)SingletonProvider<Global>.Instance.GetDeviceOSType());
            yield return new CR_Request("area.playerHandler.getPlayerInfo", message, E_SignalType.OnPlayer, onLogIn);
        }
        else
            if (nextStage == (int)E_PlayerStage.CreatePlayer)
            {
                // The CreatePlayer stage sends no further request. onRegister receives the entry
                // reply itself.
                m_stage = E_PlayerStage.CreatePlayer;
                if (onRegister != null)
                {
                    onRegister(result.data);
                }
            }
            else if (nextStage == (int)E_PlayerStage.GuideNotCompleted)
            {
                // Same player-info request as Lobby, but the outcome goes to onRegister.
                m_stage = E_PlayerStage.GuideNotCompleted;

                JsonObject message = new JsonObject();
                message.Add("uid", 0);
                message.Add("frommobage",SingletonProvider<Global>.Instance.m_loginNameIsMobageId ? 1 : 0);
                message.Add("ostype", (int)SingletonProvider<Global>.Instance.GetDeviceOSType());
                yield return new CR_Request("area.playerHandler.getPlayerInfo", message, E_SignalType.OnPlayer, onRegister);
            }
            else
            {
                // Any other stage value fails the attempt, and the menu is hidden just below.
                Debug.LogError("Invalid nextStage: " + result.data);
                if (onFail != null)
                {
                    onFail();
                }
            }

        Singleton<MenuConnecting>.ins.Hide();
	}

	/// <summary>
	/// 单独请求
	/// </summary>
	/// <param name="route">服务器端路由</param>
	/// <param name="msg">发送信息</param>
	/// <param name="action">接受到返回值后需要进行的操作</param>
	private IEnumerator RequestCoroutine(string route, JsonObject msg, E_SignalType signal, Action<JsonObject> action)
	{
        // When the connection is down, this reconnects first with the stored credentials and waits
        // for that to finish.
        Singleton<MenuConnecting>.ins.Show();
        if (this.State == E_ConnectionState.Offline)
        {
            Debug.Log("Try to reconnet server");

            bool isdone = false;
            int result = 0;
            // Outcome codes: 1 means logged in, 2 means the register path, 3 means failure. Only 1
            // lets the request go on, so a player in CreatePlayer or GuideNotCompleted gets null
            // here.
            Action<JsonObject> onlogin = (x) =>
            {
                isdone = true;
                // The player info request gives null on a timeout and the ack on an error.
                result = x == null || x.IsError() ? 3 : 1;
            };
            Action<JsonObject> onregister = (x) =>
            {
                isdone = true;
                result = 2;
            };
            Action onfailed = () =>
            {
                isdone = true;
                result = 3;
            };

            StartCoroutine(RadicalRoutine.Run(ConnectCoroutine(onlogin, onregister, onfailed)));

            // Polls once per frame until one of the three callbacks sets isdone.
            while (!isdone)
            {
                yield return null;
            }

            if (result != 1)
            {
                Singleton<MenuConnecting>.ins.Hide();
                if (action != null)
                {
                    action(null);
                }
                yield break;
            }

		}
        Debug.Log("Request Messsage");
		// Runs only when the connection was up already or the reconnect reached the logged-in
		// outcome.
		yield return new CR_Request(route, msg, signal, action);
		Singleton<MenuConnecting>.ins.Hide();
	}

	private IEnumerator RequestAckCoroutine(string route, JsonObject msg, Action<JsonObject> action)
	{
        Singleton<MenuConnecting>.ins.Show();
		// Offline here only delays by one frame. It does not reconnect before the ack request is
		// sent.
		if (State == E_ConnectionState.Offline)
			yield return null;

		Debug.Log("Request Ack Message");
		ConnectResult connectResult = new ConnectResult();
		yield return new CR_RequestAck(route, msg, connectResult, action, null);
        Singleton<MenuConnecting>.ins.Hide();
    }

	/// <summary>
	/// 注册请求: 建立参数与请求的对应关系
	/// </summary>
	private void RegisterRequestHandlers()
	{
		// The guard makes this run once per ConnectCoroutine, since each connect resets the flag.
		if (m_isCallbacksRegistered)
			return;
		m_isCallbacksRegistered = true;

		Type type = typeof(WWWCallback);
		// GetMethods returns public methods, inherited ones included. Only those carrying exactly
		// one RequestHandlerAttribute are bound, each to the WWWCallback singleton instance.
		MethodInfo[] methodInfos = type.GetMethods();
		foreach(MethodInfo methodInfo in methodInfos)
		{
			var attributes = methodInfo.GetCustomAttributes(typeof(RequestHandlerAttribute), false);
			if (attributes == null || attributes.Length != 1)
				continue;
            RequestHandlerAttribute handlerAttribute = attributes[0] as RequestHandlerAttribute;
			// With throwOnBindFailure false, a method that doesn't match Action<JsonObject> is
			// stored as null. Two methods with the same route make Add throw.
			m_callbackDict.Add(handlerAttribute.m_route, Delegate.CreateDelegate(typeof(Action<JsonObject>), MonoSingleton<WWWCallback>.ins, methodInfo, false) as Action<JsonObject>);

			try
			{
				// Every route shares the one receiver, which finds the real handler through the
				// "_r" field of the message.
				Singleton<PC>.ins.pc.on(handlerAttribute.m_route, CommonRequestAction);
			}
			catch
			{
			}
		}
    }

	/// <summary>
	/// 统一的接收网络信息的回调: 子线程
	/// </summary>
	/// <param name="data"></param>
	private void CommonRequestAction(JsonObject data)
	{
		try
		{
			Debug.Log("<<<Response: " + data);
			object resp;

			bool discard = true;
			// Messages without "_r", or with a route not in the table, are logged as discarded. A
			// route stored with a null handler counts as known, but nothing is queued for it.
			if (data.TryGetValue("_r", out resp))
			{
				string respRoute = Convert.ToString(resp);
				Action<JsonObject> callback;
				if (m_callbackDict.TryGetValue(respRoute, out callback))
				{
					discard = false;
					if (callback != null)
					{
						// The handler is not called here, because it would run off the main
						// thread. It runs later in DispatchCallbackData.
						lock (m_callbackQueue)
							m_callbackQueue.Enqueue(new ActionDataPair(callback, data));
					}
				}
			}

			if (discard)
			{
				Debug.LogWarning("Response is discarded.");
			}
		}
		catch(Exception e)
		{
			Debug.LogWarning(e.ToString());
		}
	}

	/// <summary>
	/// 消息派发到主线程
	/// </summary>
	private void DispatchCallbackData()
	{
		// Drains every queued message in one pass. Each dequeue takes the lock, while the handler
		// itself runs outside it.
		while (m_callbackQueue.Count > 0)
		{
			ActionDataPair pair;
			lock (m_callbackQueue)
				pair = MonoSingleton<WWWConnect>.ins.m_callbackQueue.Dequeue();
			if (pair != null && pair.m_action != null)
			{
				if (pair.m_data != null)
				{
					/// 检查是否有服务器错误
					if (pair.m_data.IsError())
				    	Debug.LogWarning("Error: " + pair.m_data.ToString());

					///更新服务器时间
					object t;
					// A "_t" field resyncs server time. A value that fails to convert is logged
					// and the handler still runs.
					if (pair.m_data.TryGetValue("_t", out t))
					{
						try
						{
							int time = Convert.ToInt32(t);
							MonoSingleton<ServerTime>.ins.SyncTime(time);
						}
                        catch (Exception e)
                        {
							Debug.LogWarning("Sync server time error: " + e.ToString());
                        }
					}
				}

				pair.m_action(pair.m_data);
			}
		}
	}

	/// <summary>
	/// Dispatching once per frame here keeps every pushed-message handler on the main thread.
	/// </summary>
	void LateUpdate()
	{
		DispatchCallbackData();
	}
	
	public static String macAddress
	{
		get
		{
			// Filled lazily from the device's unique identifier. Setting null or empty makes the
			// next read fall back to it again.
			if (String.IsNullOrEmpty(m_macAddress))
			{
                m_macAddress = SystemInfo.deviceUniqueIdentifier;
			}
			return m_macAddress;
		}
		set
		{
			m_macAddress = value;
		}
	}

    /// <summary>  
    /// 根据app id, 密钥和密钥内容生成签名数据  
    /// </summary>
    /// <param name="text">要加密的文本</param>  
    /// <param name="key">加密密钥</param>  
    /// <returns></returns>  
    public static string HmacSha1Sign(string text, string key)
    {
        // Both the key and the text are taken as UTF-8 bytes.
        Encoding encode = Encoding.GetEncoding("UTF-8");

        byte[] byteData = encode.GetBytes(text);
        byte[] byteKey = encode.GetBytes(key);

        HMACSHA1 hmac = new HMACSHA1(byteKey);
        // Writing through a CryptoStream into Stream.Null only feeds the HMAC. Close finalizes it,
        // so hmac.Hash is read after Close.
        CryptoStream cs = new CryptoStream(Stream.Null, hmac, CryptoStreamMode.Write);

        cs.Write(byteData, 0, byteData.Length);
        cs.Close();

        // SHA-1 gives 20 bytes, which Base64 turns into a 28-character string.
        return Convert.ToBase64String(hmac.Hash);
    }

    private string GetDMPUrl()
    {
        int nonce = DMPRandom.Next();
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1);
        // Whole seconds since 1970 UTC. The same value is sent as both log_t and oauth_timestamp.
        int timestamp = (int)ts.TotalSeconds;

        string str_timestamp = "log_t=" + timestamp;

        string param_app_id = "app_id=" + MobageAppId;
        string param_app_ver = "app_ver=" + APP_VER;
        // device_id is ostype
        string param_client = "device_id=" + (int)SingletonProvider<Global>.Instance.GetDeviceOSType();
        string param_mbgid = "mobage_uid=" + SingletonProvider<Global>.Instance.GetMobageUserInfo().m_userId;

        string param_nonce = "oauth_nonce=" + nonce;
        string param_time = "oauth_timestamp=" + timestamp;

        // Listed in order of parameter name, which is the order the signature is computed over.
        string[] str_params = { param_app_id, param_app_ver, param_client, str_timestamp, param_mbgid, param_nonce, param_time };

        string str_url_params = String.Join("&", str_params);

        string str_enc_url_params = WWW.EscapeURL(str_url_params);
        string str_enc_action = WWW.EscapeURL("http://" + DMPHost + DMPPath);
        string str_enc_post = WWW.EscapeURL("POST");

        // The string being signed is the escaped method, escaped URL and escaped parameter list
        // joined by "&". The parameter list was joined before escaping, so its "&" and "=" appear
        // escaped inside it.
        string str_sign = str_enc_post + "&" + str_enc_action + "&" + str_enc_url_params;

        str_sign = REG_URL_ENCODING.Replace(str_sign, delegate(Match m) { return m.Value.ToUpperInvariant(); });

        // Signed with DMPKey, and the signature is escaped once more to fit the query.
        string param_sign = "sign=" + WWW.EscapeURL(HmacSha1Sign(str_sign, DMPKey));

        // The query sends log_t first and appends sign. Its order differs from the signed list,
        // and the other values are not escaped.
        string[] str_all_params = { str_timestamp, param_app_id, param_app_ver, param_client, param_mbgid, param_nonce, param_time, param_sign };

        string str_request_params = String.Join("&", str_all_params);

        // The other query values are plain; the sign is Base64 and its '+', '/' and '=' are
        // escaped, so the server reads it back as it was made.
        string url = "http://" + DMPHost + DMPPath + "?" + str_request_params;
        Debug.Log("GetDMPUrl URL = " + url);
        return url;
    }

    /// <summary>
    /// Posts one JSON action: "a_usr" is "&lt;DMPServerId&gt;@&lt;uid&gt;", with 0 when no local
    /// player exists. For type "guide" and section 3 with the defaults, "obj" is "guide@3", and no
    /// step or extra keys are written. The reply is only logged by OnHTTPPost.
    /// </summary>
    public void LogDMPTutorialSkipAction(string type, int section_id, int step = -1, int extra = -1)
    {
        string url = GetDMPUrl();
        JsonObject actionData = new JsonObject();
        if (Singleton<PlayerInfoManager>.ins.LocalPlayer != null)
        {
            actionData["a_usr"] = DMPServerId + "@" + Singleton<PlayerInfoManager>.ins.LocalPlayer.uid;
        }
        else
        {
            actionData["a_usr"] = DMPServerId + "@" + 0;
        }
        actionData["a_typ"] = "Dmp101003";
        JsonObject a_tar = new JsonObject();
        a_tar["obj"] = type + "@" + section_id;
        if (step >= 0)
        {
            a_tar["step"] = step;
        }
        if (extra >= 0)
        {
            a_tar["extra"] = extra;
        }
        // Marks the action as a skip; LogDMPTutorialCompleteAction sends "win" instead, with the
        // same "a_typ".
        a_tar["skip"] = true;
        actionData["a_tar"] = a_tar;
        string text = actionData.ToString();
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        Hashtable headers = new Hashtable ();
		headers ["Content-Type"] = "text/plain;charset=utf-8";
        Debug.Log("LogDMPTutorialSkipAction str_data = " + text);
        HTTPPost(url, bytes, headers, OnHTTPPost);
    }

    /// <summary>
    /// Same body as the skip log, except the target carries "win" = true instead of "skip".
    /// </summary>
    public void LogDMPTutorialCompleteAction(string type, int section_id, int step = -1, int extra = -1)
    {
        string url = GetDMPUrl();
        JsonObject actionData = new JsonObject();
		if (Singleton<PlayerInfoManager>.ins.LocalPlayer != null)
		{
			actionData["a_usr"] = DMPServerId + "@" + Singleton<PlayerInfoManager>.ins.LocalPlayer.uid;
		}
		else
		{
			actionData["a_usr"] = DMPServerId + "@" + 0;
		}
		actionData["a_typ"] = "Dmp101003";
		JsonObject a_tar = new JsonObject();
        a_tar["obj"] = type + "@" + section_id;
        if (step >= 0)
        {
            a_tar["step"] = step;
        }
        if (extra >= 0)
        {
            a_tar["extra"] = extra;
        }
        a_tar["win"] = true;
        actionData["a_tar"] = a_tar;
        string text = actionData.ToString();
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        Hashtable headers = new Hashtable ();
		headers ["Content-Type"] = "text/plain;charset=utf-8";
        Debug.Log("LogDMPTutorialCompleteAction str_data = " + text);
        HTTPPost(url, bytes, headers, OnHTTPPost);
    }

    /// <summary>
    /// Logs a button click with "a_typ" "CkButtonClicked". For button "shop" with sub_id "gem",
    /// "obj" is "Ck:Button@shop#gem". With no sub_id it is "Ck:Button@shop".
    /// </summary>
    public void LogDMPButtonClicked(string button_id, string sub_id = null, int step = -1, int extra = -1)
    {
        string url = GetDMPUrl();
        JsonObject actionData = new JsonObject();
		if (Singleton<PlayerInfoManager>.ins.LocalPlayer != null)
		{
			actionData["a_usr"] = DMPServerId + "@" + Singleton<PlayerInfoManager>.ins.LocalPlayer.uid;
		}
		else
		{
			actionData["a_usr"] = DMPServerId + "@" + 0;
		}
		actionData["a_typ"] = "CkButtonClicked";
		JsonObject a_tar = new JsonObject();
        string target = "Ck:Button@" + button_id;
        if (sub_id != null)
        {
            target = target + "#" + sub_id;
        }
        a_tar["obj"] = target;
        // As in the tutorial logs, negative step or extra values leave their keys out.
        if (step >= 0)
        {
            a_tar["step"] = step;
        }
        if (extra >= 0)
        {
            a_tar["extra"] = extra;
        }
        actionData["a_tar"] = a_tar;
        string text = actionData.ToString();
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        Hashtable headers = new Hashtable ();
		headers ["Content-Type"] = "text/plain;charset=utf-8";
        Debug.Log("LogDMPButtonClicked str_data = " + text);
        HTTPPost(url, bytes, headers, OnHTTPPost);
    }
}
