/*
 * Drives the name-entry and role-selection panel. Awake registers the static instance, finds the
 * input field, starts at role 1, initialises RoleFactory with this transform and loads the
 * comma-separated blocked-word list, from an asset bundle or the bundled resource, plus the
 * special-character list. When a role tween finishes, the role number and every role's slot index
 * cycle through 1 to 4, and the role in slot 1 is lit and selected. Confirmation goes through the
 * checks in OnButtonClickSure and a confirm dialog, then RequestCreateRole, which asks the server
 * or creates the role locally.
 */
using UnityEngine;
using SimpleJson;

public class NameCreater : BasePanelController
{
	/// <summary>
	/// Used both to truncate in OnSubmit and to reject in OnButtonClickSure.
	/// </summary>
	private const int m_maxCharCount = 8;
	
	private static NameCreater mInstance;
	
	private UILabel mLabelNameInput;
	
	private int m_currentRole;
	private bool m_direction;
	/// <summary>
	/// Static so the static filter helpers share it; each helper loads the list itself if it is
	/// still null or empty.
	/// </summary>
	private static string[] m_illegalWords;
	private string[] m_specialWords;
	private string m_lastAudio;
	private UIInput m_input;
	
	public static NameCreater Instance()
	{
		return mInstance;
	}
	
	public UILabel LabelNameInput
	{
		get{return mLabelNameInput;}
	}
	
	public int CurrentRole
	{
		get{return m_currentRole;}
	}
	
	public bool Direction
	{
		get { return m_direction; }
		set { m_direction = value; }
	}
	
	private void Awake()
	{
		mInstance = this;
		mCachedTrans = transform;

		m_input = mCachedTrans.FindChild("TextfieldView").FindChild("Input").GetComponent<UIInput>();
		mLabelNameInput = m_input.label;

		m_currentRole = 1;
		RoleFactory.Instance().Init(mCachedTrans);
		string text = string.Empty;
		
		// If the callback is not run before this returns, text stays empty and the bundled file is
		// used below.
		MonoSingleton<CKResMgr>.ins.AsyncLoad("BlockKeyWord", delegate(CKResMgr.CKRes loaded) {
			if(loaded != null && loaded.m_obj != null)
			{
				text = (loaded.m_obj as TextAsset).text;
			}
			else
			{
				text = (Resources.Load("BlockKeyWord") as TextAsset).text;
			}
		}, null, ".unity3d", false);
		
		if(string.IsNullOrEmpty(text))
		{
			text = (Resources.Load("BlockKeyWord") as TextAsset).text;
		}
		
		// If text is still empty, the list stays unset until a filter helper loads it.
		if(!string.IsNullOrEmpty(text))
		{
			m_illegalWords = text.Split(',');
		}
		
		text = (Resources.Load("SpecialCharacters") as TextAsset).text;
		m_specialWords = text.Split('a');
	}
	
	// Use this for initialization
	void Start ()
	{
		m_lastAudio = MonoSingleton<AudioManager>.ins.PlayBGM("BGM_StoryGentle");
	}
	
	public void OnSubmit()
	{
		Debug.Log("OnSubmit");

		// Trims only the space character at both ends. For "  Ann ", beginKey is 2, which gives
		// "Ann ", then endKey is 2, which gives "Ann".
		string playerName = LabelNameInput.text;
		int beginKey = -1;
		int endKey = -1;
		char[] chars = playerName.ToCharArray();
		for(int i = 0; i < chars.Length; i++)
		{
			char c = chars[i];
			if(!c.Equals(' '))
			{
				beginKey = i;
				break;
			}
		}
		
		if(beginKey > 0) 
		{ 
			playerName = playerName.Substring(beginKey); 
		}
		
		chars = playerName.ToCharArray();
		for(int i = chars.Length - 1; i >= 0; i--)
		{
			char c = chars[i];
			if(!c.Equals(' '))
			{
				endKey = i;
				break;
			}
		}
		
		if(endKey >= 0) 
		{ 
			playerName = playerName.Substring(0, endKey + 1); 
		}
		
		// Both keys stay -1 only when the input is empty or all spaces.
		if(beginKey == -1 && endKey == -1)
		{
			playerName = string.Empty;
		}
		
		// For "ABCDEFGHIJ" this keeps "ABCDEFGH".
		if(playerName.Length > m_maxCharCount)
		{
			playerName = playerName.Substring(0, m_maxCharCount);
		}
		
		m_input.text = playerName;
		SingletonProvider<Global>.Instance.mPlayer.name = playerName;
	}
	
	public void ChangeCurrentRole(bool direction)
	{
		// true steps down with 1 wrapping to 4; false steps up with 4 wrapping to 1.
		if(direction)
		{
			if(m_currentRole == 1)
			{
				m_currentRole = 4;
			}
			else
			{
				m_currentRole -= 1;
			}
		}
		else
		{
			if(m_currentRole == 4)
			{
				m_currentRole = 1;
			}
			else
			{
				m_currentRole += 1;
			}
		}
	}

	void OnTweenComplete()
	{
		// Role and slots change first, so highlighting and selection use the new slot indexes.
		ChangeCurrentRole(m_direction);
		NameCreater.Instance().ChangePosIndexs();
		LightOrDarks();
		DoCurrentSelect();
		
		RoleFactory.Instance().ResetRoles();
	}
	
	public void ChangePosIndexs()
	{
		foreach(RoleController rc in RoleFactory.Instance().mRoles)
		{
			if(m_direction)
			{
				if(rc.CurrentPosIndex == 4)
				{
					rc.CurrentPosIndex = 1;
				}
				else
				{
					rc.CurrentPosIndex += 1;
				}
			}
			else
			{
				if(rc.CurrentPosIndex == 1)
				{
					rc.CurrentPosIndex = 4;
				}
				else
				{
					rc.CurrentPosIndex -= 1;
				}
			}
		}
	}
	
	public void LightOrDarks()
	{
		foreach(RoleController rc in RoleFactory.Instance().mRoles)
		{
			// Only the role in slot 1 is lit.
			rc.LightOrDark(rc.CurrentPosIndex==1);
		}
	}
	
	public bool IsContainsIllegalWords()
	{
		return IsContainsIllegalWords(mLabelNameInput.text);
	}
	
	public static bool IsContainsIllegalWords(string pStr)
	{
		bool contains = false;
		
		if(m_illegalWords == null || m_illegalWords.Length == 0)
		{
			string illegalWordsStr = (Resources.Load("BlockKeyWord") as TextAsset).text;
			m_illegalWords = illegalWordsStr.Split(',');
		}
		
		foreach(string str in m_illegalWords)
		{
			if(pStr.Contains(str))
			{
				contains = true;
				break;
			}
		}
		
		return contains;
	}
	
	public static string ReplaceIllegalWords(string pStr)
	{
		string filterWords = pStr;
		
		if(m_illegalWords == null || m_illegalWords.Length == 0)
		{
			string illegalWordsStr = (Resources.Load("BlockKeyWord") as TextAsset).text;
			m_illegalWords = illegalWordsStr.Split(',');
		}
		
		// Each listed word is replaced with "***" whatever its length: with the list ["ab"],
		// "xaby" becomes "x***y".
		foreach(string str in m_illegalWords)
		{
			if(pStr.Contains(str))
			{
				filterWords = filterWords.Replace(str, "***");
			}
		}
		
		return filterWords;
	}
	
	public bool IsContainsSpecialWords()
	{
		bool contains = false;
		foreach(string str in m_specialWords)
		{
			if(mLabelNameInput.text.Contains(str))
			{
				Debug.Log("str = "+str);
				contains = true;
				break;
			}
		}
		
		return contains;
	}
	
	public void DoCurrentSelect()
	{
		foreach(RoleController rc in RoleFactory.Instance().mRoles)
		{
			rc.DoSelect(rc.CurrentPosIndex==1);
		}
	}
	
	void OnButtonClickSure(GameObject go)
	{
		//sure ac
		NameCreater nc = NameCreater.Instance();
		// Matching the localized placeholder counts as an empty name; checks run in order and the
		// first failure shows its message and returns.
		if(nc.LabelNameInput.text.Equals(Localization.instance.Get("pam_input_name")))
		{
			Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("pam_name_no_empty"),string.Empty,UIWidget.Pivot.Center,null,0,E_ModalLayer.System);
			return;
		}
		if(nc.IsContainsIllegalWords())
		{
			Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("pam_illegal_word"),string.Empty,UIWidget.Pivot.Center,null,0,E_ModalLayer.System);
			return;
		}
		if(nc.IsContainsSpecialWords())
		{
			Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("pam_contain_special_word"),string.Empty,UIWidget.Pivot.Center,null,0,E_ModalLayer.System);
			return;
		}
		// Checks the label as it stands, which OnSubmit has already trimmed and cut when it ran.
		if(nc.LabelNameInput.text.Length < 1 || nc.LabelNameInput.text.Length > m_maxCharCount)
		{
			Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("pam_invalid_length"),string.Empty,UIWidget.Pivot.Center,null,0,E_ModalLayer.System);
			return;
		}
		
		Singleton<MenuCommonTip>.ins.Show(Localization.instance.Get("pam_create_role_confirm"),OnCreateRoleSure,null);
	}
	
	void RequestCreateRole()
	{
		// Any state other than Local sends the request; Local creates the role in DataCenter and
		// hides the menu without a server call.
		if(MonoSingleton<WWWConnect>.ins.State != E_ConnectionState.Local)
		{
			JsonObject jo = new JsonObject();
			jo.Add("playername",Instance().LabelNameInput.text);
			jo.Add("avatarid",Instance().CurrentRole);
			jo.Add("frommobage",SingletonProvider<Global>.Instance.m_loginNameIsMobageId?1:0);
			jo.Add("ostype",(int)SingletonProvider<Global>.Instance.GetDeviceOSType());

			MonoSingleton<WWWConnect>.ins.Request("area.playerHandler.createRole", jo, E_SignalType.OnPlayer, OnCreatRoleComp);
		}
		else
		{
			SingletonProvider<DataCenter>.Instance.CreateRole();
			Singleton<MenuRoleCreate>.ins.Hide();
		}
	}
	
	void OnCreatRoleComp(JsonObject response)
	{
		// A true result means the error was handled, so creation stops here.
		if(ErrorCodeExtension.StandardErrorHandler(response, null))
		{
			return;
		}

		DeviceOSType os_type = SingletonProvider<Global>.Instance.GetDeviceOSType();
		if(os_type == DeviceOSType.Android)
		{
			TapjoyManager.DoTapjoy("YOUR_TAPJOY_ANDROID_EVENT_ID");
		}
		else if(os_type == DeviceOSType.iOS)
		{
			TapjoyManager.DoTapjoy("YOUR_TAPJOY_IOS_EVENT_ID");
		}
		SingletonProvider<Global>.Instance.mSelectRoleId = CurrentRole;
		Singleton<MenuRoleCreate>.ins.Unload();
		MonoSingleton<AudioManager>.ins.StopBGM();
	}
	
	void OnCreateRoleSure()
	{
		RequestCreateRole();
		// Runs after RequestCreateRole returns; the request itself reads the label directly.
		SingletonProvider<Global>.Instance.mInputName = Instance().LabelNameInput.text;
	}
}
