/*
 * Drives a four-page hunter recruitment screen. Page selectors load prices from static
 * configuration and switch CurrentSelectPannel. The draw buttons check maid capacity and balances
 * before sending a gacha request, and the server response shows the new maids. Display work is
 * deferred: handlers only set Torefesh, and Update rebuilds labels, colors and button visibility
 * for the current page on the next frame. Initialize must run first, since it loads the capacity,
 * fixes the weekday and selects page 0. Changing pages also swaps a time-limited or default prefab
 * under m_dynUIRoot.
 */
using System;

using UnityEngine;
using SimpleJson;


public class UIMenuGacha : MenuRootController
{
    public System.Action m_onClose;

    public GameObject BPickButton; //招募英雄的按钮
    public GameObject BPickButtonLeft;
    public GameObject BPickButtonMiddle;
    public GameObject BPickButtonRight;
    public GameObject LeftArray; //向左滑动的箭头
    public GameObject TopRightArray;

    public UITexture PlayerPic; //英雄图片
    public UILabel Gacha_Des; //招募目的描述
    public UILabel PlayerName; //英雄名字
    public UILabel SinDelegateTitle; //单次招募标题
    public UILabel SinDelegateDes; //单次招募描述
    public UILabel TenDelegateTitle; //10次招募标题
    public UILabel TenDelegateDes; //10次招募描述
    public UILabel PlayerTalkName; //说话说的名字
    public UILabel PlayerTalkDes; //说话时的提示文字
    public GameObject BubbleObj; //对话框对象
    public UILabel GoldPointCount; // 当前总金币数量
    public UILabel FriendPointCount; // 当前总友情点数量
    public UILabel TicketPointCount; // 当前总Ticket点数量

    /// <summary>
    /// Starting prices only. The SelectPage methods overwrite them from StaticConfigure.
    /// NeedGoldPoint is shared by pages 0, 2 and 3, so it always holds the price of the last of
    /// those pages selected.
    /// </summary>
    public int NeedGoldPoint = 150;

    public int NeedTicketPoint = 1;

    public int NeedFriendPoint = 200;

    /// <summary>
    /// Parent for the per-page prefab. Its children are cleared on every page change.
    /// </summary>
    public Transform m_dynUIRoot;

    /// <summary>
    /// Dirty flag. Any handler may set it, and Update consumes it once, rebuilding the whole
    /// current page.
    /// </summary>
    private bool Torefesh = false;
    /// <summary>
    /// Captured once in Initialize, so page 2's weekday rule uses the day the menu was opened until
    /// Initialize runs again.
    /// </summary>
    private DayOfWeek m_weekday; //当前的天数 0-6

    /// <summary>
    /// Set in Update from bit 0 of lastMysteryGachaTime for pages 1 and 3.
    /// </summary>
    private bool m_bFreeDelegated;
    /// <summary>
    /// Set in Update from bit 1 of lastMysteryGachaTime on page 2.
    /// </summary>
    private bool m_bDelegatedCD;
    /// <summary>
    /// Number of friend-point draws the right button requests on page 1. Update computes it from
    /// the balance and free slots, and PickButtonRight reuses it for both its checks and the
    /// request.
    /// </summary>
    private int m_delegateTimesFP;

	public bool LobbyIn = true;

	public int SelectID = 0;
	/// <summary>
	/// Maid capacity. The 50 holds only until Initialize or RefreshBuy reads MaxMaidCount from the
	/// profile.
	/// </summary>
	private int MaidMax = 50;

	/// <summary>
	/// Starts at -1 so that the first assignment of 0 in Initialize differs and runs the setter's
	/// prefab logic.
	/// </summary>
	private int m_currentSelectPanel = -1;
    private int CurrentSelectPannel
    {
        get
        {
            return m_currentSelectPanel;
        }
        set
        {
            // Reassigning the current page does nothing, so the prefab is not reloaded.
            if (m_currentSelectPanel == value) return;
            m_currentSelectPanel = value;

            // The page index is used as the hunter ID for the UI configuration lookup.
            GachaUIConfigure conf = GetGachaUIConfigure(m_currentSelectPanel);
            if (conf != null)
            {
                BubbleObj.SetActive(false);
                Singleton<CKResCache>.ins.LoadDynUI(conf.prefabName, delegate(CKResMgr.CKRes res)
                {
                    // The load is asynchronous. A failed load leaves the previous children in
                    // place, because clearing happens only after a prefab is in hand; a load for
                    // a page left meanwhile is dropped.
                    if (res.m_obj == null || m_currentSelectPanel != value) return;
                    GameObject prefab = res.m_obj as GameObject;
                    // Clears old children before instantiating, so at most one loaded prefab
                    // remains under the root from this path.
                    MonoUtil.SetChildCount(m_dynUIRoot, null, 0);
                    MonoUtil.CreatePrefab(prefab, conf.prefabName, m_dynUIRoot);
                });
            }
            else
            {
                // With no configuration for the page, the speech bubble is shown instead of a
                // prefab.
                BubbleObj.SetActive(true);
                // Destroy children gameobject in prefab here
                MonoUtil.SetChildCount(m_dynUIRoot, null, 0);
            }
        }
    }

	/// <summary>
	/// Resets per-session state and stores onClose for OnExit. All pick buttons are hidden here,
	/// and the first Update decides which ones to show.
	/// </summary>
	public void Initialize(System.Action onClose)
	{
	    m_onClose = onClose;

		// Assigning 0 here, before SelectPage0, means SelectPage0 finds the page already at 0 and
		// only loads prices. Torefesh is set just below instead.
		CurrentSelectPannel = 0;
		SelectID = 0;
	    m_delegateTimesFP = 1;
		Torefesh = true;
		m_bFreeDelegated = false;

	    m_bDelegatedCD = false;

	    // Capacity is read from the profile so the bag-full checks match the account's current
	    // limit.
	    MaidMax = Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.MaxMaidCount;

		m_weekday = ServerTime.Now.DayOfWeek;

		BPickButtonMiddle.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.instance.Get("GACHA_CantGacha");
		BPickButtonMiddle.SetActive(false);
		BPickButtonLeft.SetActive(false);
		BPickButtonRight.SetActive(false);
		BPickButton.SetActive(false);
		
		LobbyIn = true;

		// Loads the ticket price from hunters[0] and the gold price from hunters[1] for page 0.
		SelectPage0();
	}

	/// <summary>
	/// Response handler for every gacha request. It stops when StandardErrorHandler reports an
	/// error. The balance labels are read from the local player profile, not from the response
	/// object.
	/// </summary>
	private void GetGachaInfo(JsonObject data)
	{
		if (data.StandardErrorHandler()) return;
		RespPlayerChange refrPlayer = data.ToString().FromJSonString<RespPlayerChange>();

		GoldPointCount.text = Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.gold.ToString();
		FriendPointCount.text = Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.FP.ToString();
		TicketPointCount.text = Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.gachaticket.ToString();
		
		// Collects the configid of each added maid into one array and passes the same array to
		// both menus. Nothing is shown when maids_add is null.
		if (refrPlayer.maids_add != null)
		{
			int[] maids = new int[refrPlayer.maids_add.Length];
			for (int i = 0; i < refrPlayer.maids_add.Length; i++)
			{
				maids[i] = refrPlayer.maids_add[i].configid;
			}
			Singleton<MenuGetMaid>.ins.Show(maids);
			Singleton<MenuGachaAnim>.ins.Show(maids);
		}
		// Forces Update to redraw, so button states follow the new balances.
		Torefesh = true;
	}

	/// <summary>
	/// Sends nothing in Local connection state, so GetGachaInfo never runs for that click. The
	/// callers pass the hunter ID as 1 for tickets or 2 for gold on page 0, 3 for friend points, 4
	/// for page 2, and 5 for the free draw. CType carries the number of draws.
	/// </summary>
	private void RequestGachaInfo(int HunterID, int CType)
	{
		if(MonoSingleton<WWWConnect>.ins.State == E_ConnectionState.Local)
			return;
		JsonObject jsObj = new JsonObject();
		jsObj.Add("hunterid", HunterID);
		jsObj.Add("type", CType);
		MonoSingleton<WWWConnect>.ins.Request("area.playerHandler.gacha", jsObj, E_SignalType.OnPlayerChange, GetGachaInfo);
	}

	/// <summary>
	/// Handler for the single BPickButton. Page 0 has no case here, and Update keeps this button
	/// hidden on that page.
	/// </summary>
	private void PickButton() //单次招募
    {
        Debug.Log("PickButton!!!");
        // Refuses when the maid array is already at capacity, and offers the store through
        // ExpaMaidTips.
        if (Singleton<PlayerInfoManager>.ins.LocalPlayer.maids.Length >= MaidMax)
        {
            Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("GACHA_BagIsFull"), null, ExpaMaidTips,
                UIWidget.Pivot.Center);
            return;
        }

        switch (CurrentSelectPannel)
        {
            case 2:
                {
                    if (Singleton<PlayerInfoManager>.ins.LocalPlayer.maidList.Count >= MaidMax)
                    {
                        Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("GACHA_BagIsFull"), null, ExpaMaidTips, UIWidget.Pivot.Center);
                        return;
                    }

                    // Page 2's paid draw needs the whole gold price. A shortfall shows the ERR_902
                    // message instead of a request.
                    if (Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.gold >= NeedGoldPoint)
                    {
                        RequestGachaInfo(4, 1);
                    }
                    else
                    {
                        Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("ERR_902"), string.Empty);
                    }
      
                    break;
                }
            // Update shows BPickButton on pages 1 and 3 only while the free draw is still
            // available, so no balance is checked here.
            case 1:
            case 3:
                {
                    RequestGachaInfo(5, 1);//请求服务器扣点数及加英雄
                    break;
                }
        }

        // Early returns above skip this, so a bag-full refusal does not trigger a redraw.
        Torefesh = true;
    }

	/// <summary>
	/// Single-draw button for pages 0 and 1. Pages 2 and 3 fall through without a request, and
	/// Update hides this button there.
	/// </summary>
	private void PickButtonLeft()
	{
	    if (Singleton<PlayerInfoManager>.ins.LocalPlayer.maids.Length >= MaidMax)
	    {
	       Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("GACHA_BagIsFull"), null, ExpaMaidTips, UIWidget.Pivot.Center);
	       return;
	    }

		switch (CurrentSelectPannel)
		{
			case 0:
			{
                 // IsEnoughGold confirms that at least one currency covers a single draw. Tickets
                 // are then preferred over gold. Example: 1 ticket at price 1 with 5000 gold sends
                 // hunter 1, not 2.
                 if (IsEnoughGold(1))
				 {
					if(Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.gachaticket >=NeedTicketPoint)
						RequestGachaInfo(1,1);
					else if(Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.gold >=NeedGoldPoint)
						RequestGachaInfo(2,1);
				 }
				 else
				 {
					// The yes answer from this box goes to PayTips, which opens the store on its
					// gold tab.
					Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("GACHA_PayTips"), null, PayTips);
				 }
				break;
			}
            case 1:
            {
                // One friend-point draw needs NeedFriendPoint. Otherwise ERR_900 is shown.
                if (Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.FP >= NeedFriendPoint * 1)
                {
                    RequestGachaInfo(3, 1);
                }
                else
                {
                    Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("ERR_900"), string.Empty);
                }
                break;
            }
		}


		Torefesh = true;
	}
    
	/// <summary>
	/// Multi-draw button. Page 0 requests 10 draws. Page 1 requests the m_delegateTimesFP count
	/// computed by the last Update.
	/// </summary>
	private void PickButtonRight()
	{
		switch (CurrentSelectPannel)
		{
			case 0:
				{
					// Needs at least 11 free slots. Example: MaidMax 50 and 40 maids gives 40 >
					// 39, so the draw is refused. With 39 maids it is allowed.
					if(Singleton<PlayerInfoManager>.ins.LocalPlayer.maidList.Count > MaidMax - 11 
						|| Singleton<PlayerInfoManager>.ins.LocalPlayer.maids.Length >=MaidMax   )
					{
						Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("GACHA_BagIsFull"),null, ExpaMaidTips);
						return;
					}
						
					if(IsEnoughGold(10))
					{
						// One currency must cover all ten draws on its own, and tickets are
						// checked first. Example: ticket price 1 and gold price 150 need 10
						// tickets, or else 1500 gold.
						if(Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.gachaticket>= NeedTicketPoint*10)
							RequestGachaInfo(1,10);
						else if(Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.gold >= NeedGoldPoint*10)
							RequestGachaInfo(2,10);
					}
					else
					{
						Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("GACHA_PayTips"), null, PayTips);
					}
					break;
				}
			case 1:
		    {
		        // Refuses when the planned count exceeds the free slots. Example: MaidMax 50, 48
		        // maids and 3 planned draws gives 48 > 47, so the draw is refused.
		        if (Singleton<PlayerInfoManager>.ins.LocalPlayer.maidList.Count > MaidMax - m_delegateTimesFP)
		        {
		            Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("GACHA_BagIsFull"), null, ExpaMaidTips, UIWidget.Pivot.Center);
		            return;
		        }

		        // The friend-point cost scales with the count. At 200 per draw, 3 draws need 600
		        // FP.
		        if (Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.FP >= NeedFriendPoint * m_delegateTimesFP)
		        {
		            RequestGachaInfo(3, m_delegateTimesFP);
		        }
		        else
		        {
		            Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("ERR_900"), string.Empty);
		        }
                break;
		    }
		}

		Torefesh = true;
	}

	/// <summary>
	/// Only marks the display for redraw.
	/// </summary>
	private void OnSortChanged(string sort)
	{
		Torefesh = true;
	}

	/// <summary>
	/// Prices reload on every call, but Torefesh is set only when the page actually changes.
	/// </summary>
	private void SelectPage0()
	{
		NeedTicketPoint = StaticConfigure.ins.hunters[0].Price;
		NeedGoldPoint = StaticConfigure.ins.hunters[1].Price;

		if (CurrentSelectPannel != 0)
		{
			CurrentSelectPannel = 0;
			Torefesh = true;
		}
	}

	private void SelectPage1()
	{
		// Page 1's friend-point price comes from hunters[2].
		NeedFriendPoint = StaticConfigure.ins.hunters[2].Price;

		if (CurrentSelectPannel != 1)
		{
			CurrentSelectPannel = 1;
			Torefesh = true;
		}
	}

	private void SelectPage2()
	{
		// Overwrites the shared gold price with page 2's price from hunters[3].
		NeedGoldPoint = StaticConfigure.ins.hunters[3].Price;

		if (CurrentSelectPannel != 2)
		{
			CurrentSelectPannel = 2;
			Torefesh = true;
		}
	}

	private void SelectPage3()
	{
		// Overwrites the shared gold price with hunters[4], so returning to page 0 or 2 reloads
		// its own price.
		NeedGoldPoint = StaticConfigure.ins.hunters[4].Price;
		
		if (CurrentSelectPannel != 3)
		{
			CurrentSelectPannel = 3;
			Torefesh = true;
		}
	}

	/// <summary>
	/// Opens the store without changing the current page.
	/// </summary>
	private void SelectPage4()
	{
		Singleton<MenuStore>.ins.Show(null);	
	}

	/// <summary>
	/// Runs every frame but works only after Torefesh is set. The flag is cleared before
	/// rebuilding, so a handler that sets it during this pass triggers one more pass.
	/// </summary>
	private void Update()
	{
	    if (!Torefesh) 
            return;
	    Torefesh = false;

	    switch (CurrentSelectPannel)
	    {
	        case 0:
	        {
	            UINPCIcon512.SetTexture(PlayerPic, "npc_hunter_d_1");
	            Gacha_Des.text = Localization.instance.Get("GACHA_HUNTER1_Title");
	            PlayerName.text = Localization.instance.Get("GACHA_HUNTER1_Name");
	            PlayerTalkName.text = Localization.instance.Get("GACHA_HUNTER1_Name");
	            PlayerTalkDes.text = Localization.instance.Get("GACHA_HUNTER1_Des1");

	            SinDelegateTitle.gameObject.SetActive(true);
	            SinDelegateTitle.text = Localization.instance.Get("GACHA_GachaOne");
	            SinDelegateDes.gameObject.SetActive(true);
	            // The single-draw line shows both prices: gold first, then tickets.
	            SinDelegateDes.text = Localization.instance.Get("GACHA_GoldDes") + NeedGoldPoint + "/" + Localization.instance.Get("GACHA_TicketDes") + NeedTicketPoint;

	            TenDelegateTitle.gameObject.SetActive(true);
	            TenDelegateTitle.text = Localization.instance.Get("GACHA_GachaEleven");
	            TenDelegateDes.gameObject.SetActive(true);
	            // The ten-draw line shows ten times each single price.
	            TenDelegateDes.text = Localization.instance.Get("GACHA_GoldDes") + (NeedGoldPoint * 10) + "/" + Localization.instance.Get("GACHA_TicketDes") + (NeedTicketPoint * 10);

	            BPickButtonMiddle.SetActive(false);

	            // Both descriptions turn red when neither tickets nor gold covers even one draw.
	            if (Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.gachaticket < NeedTicketPoint
	                && Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.gold < NeedGoldPoint)
	            {
	                BPickButton.SetActive(false);
	                BPickButtonLeft.SetActive(false);
	                BPickButtonRight.SetActive(false);

	                SinDelegateDes.color = new Color(1, 0, 0);
	                TenDelegateDes.color = new Color(1, 0, 0);
	            }
	            else
	            {
	                BPickButton.SetActive(false);
	                BPickButtonMiddle.SetActive(false);

	                SinDelegateDes.color = new Color(1, 1, 1);

	                // The ten-draw text is red only when neither currency alone covers ten draws,
	                // the same test IsEnoughGold(10) uses.
	                if (Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.gachaticket < NeedTicketPoint * 10
	                    && Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.gold < NeedGoldPoint * 10)
	                {
	                    BPickButtonRight.SetActive(false);
	                    TenDelegateDes.color = new Color(1, 0, 0);
	                }
	                else
	                {
	                    TenDelegateDes.color = new Color(1, 1, 1);
	                }
	            }

	            BPickButtonLeft.SetActive(true);
	            BPickButtonLeft.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.instance.Get("GACHA_GachaOne");

	            BPickButtonRight.SetActive(true);
	            BPickButtonRight.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.instance.Get("GACHA_GachaEleven");
	            break;
	        }
	        case 1:
	        {
	            UINPCIcon512.SetTexture(PlayerPic, "npc_hunter_b_1");
	            Gacha_Des.text = Localization.instance.Get("GACHA_HUNTER2_Title");
	            PlayerName.text = Localization.instance.Get("GACHA_HUNTER2_Name");
	            PlayerTalkName.text = Localization.instance.Get("GACHA_HUNTER2_Name");
	            PlayerTalkDes.text = Localization.instance.Get("GACHA_HUNTER2_Des2");

                SinDelegateTitle.gameObject.SetActive(true);
                SinDelegateTitle.text = Localization.instance.Get("GACHA_GachaOne");
                SinDelegateDes.gameObject.SetActive(true);
	            SinDelegateDes.text = Localization.instance.Get("GACHA_Friend") + NeedFriendPoint;

                TenDelegateTitle.gameObject.SetActive(true);
                TenDelegateTitle.text = Localization.instance.Get("GACHA_GachaTen");
                TenDelegateDes.gameObject.SetActive(true);
	            TenDelegateDes.text = Localization.instance.Get("GACHA_Friend") + (NeedFriendPoint * 10);

                BPickButtonMiddle.SetActive(false);

	            // Bit 0 of lastMysteryGachaTime set means the free draw is used up and paid draws
	            // are offered. When it is clear, only the free button shows.
	            m_bFreeDelegated = 1 == (Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.lastMysteryGachaTime & 1);

                if (!m_bFreeDelegated)
                {
                    BPickButton.SetActive(true);
                    BPickButton.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.instance.Get("GACHA_FreeDelegate");

                    BPickButtonLeft.SetActive(false);
                    BPickButtonMiddle.SetActive(false);
                    BPickButtonRight.SetActive(false);
                    // This return skips the balance label refresh at the end of Update for this
                    // pass.
                    return;
                }

                // With less FP than one draw, the single button stays visible but red. The
                // multi-draw button is hidden.
                if (Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.FP < NeedFriendPoint)
                {
                    BPickButton.SetActive(false);
                    BPickButtonMiddle.SetActive(false);

                    BPickButtonLeft.SetActive(true);
                    BPickButtonLeft.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.instance.Get("GACHA_GachaOne");

                    BPickButtonRight.SetActive(false);

                    SinDelegateDes.color = new Color(1, 0, 0);
                    TenDelegateDes.color = new Color(1, 0, 0);
                }
                else
                {
                    BPickButton.SetActive(false);
                    BPickButtonMiddle.SetActive(false);

                    BPickButtonLeft.SetActive(true);
                    BPickButtonLeft.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.instance.Get("GACHA_GachaOne");

                    BPickButtonRight.SetActive(true);
                    SinDelegateDes.color = new Color(1, 1, 1);

                    if (Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.FP < NeedFriendPoint * 10)
                    {
                        // Integer division gives the most draws the balance allows. Example: 750
                        // FP at 200 per draw gives 3.
                        m_delegateTimesFP = Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.FP/ NeedFriendPoint;

                        if (m_delegateTimesFP < 1)
                        {
                            m_delegateTimesFP = 1;
                            BPickButtonRight.SetActive(false);
                            SinDelegateDes.color = new Color(1, 0, 0);
                        }
                        else if (m_delegateTimesFP > MaidMax - Singleton<PlayerInfoManager>.ins.LocalPlayer.maidList.Count && MaidMax > Singleton<PlayerInfoManager>.ins.LocalPlayer.maidList.Count)
                        {
                            m_delegateTimesFP = MaidMax - Singleton<PlayerInfoManager>.ins.LocalPlayer.maidList.Count;
                        }

                        // The button label shows the actual count through the GACHA_MoreTimes
                        // format string.
                        BPickButtonRight.transform.FindChild("Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("GACHA_MoreTimes"), m_delegateTimesFP);

                        TenDelegateDes.color = new Color(1, 0, 0);
                    }
                    else
                    {
                        // Ten or more affordable draws cap at 10, subject to the same free-slot
                        // clamp below.
                        m_delegateTimesFP = 10;

                        if (m_delegateTimesFP > MaidMax - Singleton<PlayerInfoManager>.ins.LocalPlayer.maidList.Count && MaidMax > Singleton<PlayerInfoManager>.ins.LocalPlayer.maidList.Count)
                        {
                            m_delegateTimesFP = MaidMax - Singleton<PlayerInfoManager>.ins.LocalPlayer.maidList.Count;
                        }

                        BPickButtonRight.transform.FindChild("Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("GACHA_MoreTimes"), m_delegateTimesFP);

                        TenDelegateDes.color = new Color(1, 1, 1);
                    }
                }
	            break;
	        }
	        case 2:
	        {
	            UINPCIcon512.SetTexture(PlayerPic, "npc_hunter_a_1");
	            Gacha_Des.text = Localization.instance.Get("GACHA_HUNTER3_Title");
                BPickButtonLeft.SetActive(false);
	            PlayerName.text = Localization.instance.Get("GACHA_HUNTER3_Name");
	            PlayerTalkName.text = Localization.instance.Get("GACHA_HUNTER3_Name");

	            // The same profile field is read here as a time, converted by CPPTime2DateTime,
	            // and elsewhere as bit flags.
	            TimeSpan sinceLastGacha = ServerTime.Now - ServerTime.CPPTime2DateTime(Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.lastMysteryGachaTime);

	            BPickButtonMiddle.SetActive(false);

	            // Page 2 is open only on Monday, Wednesday, Friday or Sunday, and only when more
	            // than 1440 minutes (24 hours) have passed since lastMysteryGachaTime.
	            if ((m_weekday == DayOfWeek.Monday || m_weekday == DayOfWeek.Wednesday || m_weekday == DayOfWeek.Friday || m_weekday == DayOfWeek.Sunday) && sinceLastGacha.TotalMinutes > 1440d)
                {
                    PlayerTalkDes.text = Localization.instance.Get("GACHA_HUNTER3_Des4");
                    SinDelegateTitle.gameObject.SetActive(true);
                    SinDelegateTitle.text = Localization.instance.Get("GACHA_GachaGold");
                    SinDelegateDes.gameObject.SetActive(true);
                    SinDelegateDes.text = Localization.instance.Get("GACHA_GoldDes") + NeedGoldPoint;

                    TenDelegateTitle.gameObject.SetActive(true);
                    TenDelegateTitle.text = Localization.instance.Get("GACHA_HUNTER3_Name") + Localization.instance.Get("GACHA_Gacha0Limit");
                    TenDelegateDes.gameObject.SetActive(true);
                    TenDelegateDes.text = Localization.instance.Get("GACHA_Monday") + "," + Localization.instance.Get("GACHA_Wednesday") + "," + Localization.instance.Get("GACHA_Friday") + "," + Localization.instance.Get("GACHA_SunDay");
                    TenDelegateDes.color = new Color(1, 1, 1);

                    int lastTime = Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.lastMysteryGachaTime;
                    // Bit 1 of lastMysteryGachaTime selects between the draw button and the middle
                    // FreeDelegated label.
                    m_bDelegatedCD = 2 == (lastTime & 2);

                    if (!m_bDelegatedCD)
                    {
                        // The draw button stays visible even when gold is short. Its price turns
                        // red, and PickButton then shows ERR_902.
                        if (Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.gold < NeedGoldPoint)
                        {
                            BPickButton.SetActive(true);
                            BPickButton.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.instance.Get("GACHA_GachaOne");

                            BPickButtonRight.SetActive(false);
                            BPickButtonMiddle.SetActive(false);

                            SinDelegateDes.color = new Color(1, 0, 0);
                        }
                        else
                        {
                            BPickButtonRight.SetActive(false);
                            BPickButtonMiddle.SetActive(false);

                            BPickButton.SetActive(true);
                            BPickButton.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.instance.Get("GACHA_GachaOne");
                            SinDelegateDes.color = new Color(1, 1, 1);
                        }
                    }
                    else
                    {
                        BPickButton.SetActive(false);
                        BPickButtonRight.SetActive(false);
                        BPickButtonMiddle.SetActive(true);
                        BPickButtonMiddle.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.instance.Get("GACHA_FreeDelegated");

                        if (Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.gold < NeedGoldPoint)
                        {
                            SinDelegateDes.color = new Color(1, 0, 0);
                        }
                        else
                        {
                            SinDelegateDes.color = new Color(1, 1, 1);
                        }
                    }
                }
                else
                {
                    // Outside the allowed days or window, only the middle CantGacha label shows,
                    // and the allowed days are listed in red.
                    PlayerTalkDes.text = Localization.instance.Get("GACHA_HUNTER3_Des3");
                    BPickButton.SetActive(false);
                    BPickButtonRight.SetActive(false);
                    BPickButtonMiddle.SetActive(true);
                    BPickButtonMiddle.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.instance.Get("GACHA_CantGacha");

                    TenDelegateTitle.gameObject.SetActive(false);

                    SinDelegateTitle.gameObject.SetActive(true);
                    SinDelegateTitle.text = Localization.instance.Get("GACHA_HUNTER3_Name") + Localization.instance.Get("GACHA_Gacha0Limit");
                    SinDelegateDes.gameObject.SetActive(true);
                    SinDelegateDes.text = Localization.instance.Get("GACHA_Gacha1Limit");
                    SinDelegateDes.color = new Color(1, 0, 0);
                    TenDelegateDes.gameObject.SetActive(true);
                    TenDelegateDes.text = Localization.instance.Get("GACHA_Monday") + "," + Localization.instance.Get("GACHA_Wednesday") + "," + Localization.instance.Get("GACHA_Friday") + "," + Localization.instance.Get("GACHA_SunDay");
                    TenDelegateDes.color = new Color(1, 0, 0);

                    BPickButtonRight.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.instance.Get("GACHA_CantGacha");
                }
	            break;
	        }
	        case 3:
	        {
	            UINPCIcon512.SetTexture(PlayerPic, "npc_hunter_c_1");
	            Gacha_Des.text = Localization.instance.Get("GACHA_HUNTER4_Title");
                BPickButtonLeft.SetActive(false);
	            PlayerName.text = Localization.instance.Get("GACHA_HUNTER4_Name");
	            PlayerTalkName.text = Localization.instance.Get("GACHA_HUNTER4_Name");

                // Page 3 uses the same bit 0 rule as page 1. Clear offers the free button, and set
                // shows the FreeDelegated label.
                m_bFreeDelegated = 1 == (Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.lastMysteryGachaTime & 1);

                BPickButtonMiddle.SetActive(false);

                if (!m_bFreeDelegated)
                {
                    PlayerTalkDes.text = Localization.instance.Get("GACHA_HUNTER3_Des3");
                    BPickButton.SetActive(true);
                    BPickButton.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.instance.Get("GACHA_FreeDelegate");

                    BPickButtonLeft.SetActive(false);
                    BPickButtonMiddle.SetActive(false);
                    BPickButtonRight.SetActive(false);

                    SinDelegateTitle.gameObject.SetActive(true);
                    SinDelegateTitle.text = Localization.instance.Get("GACHA_FreeDes1");
                    SinDelegateDes.gameObject.SetActive(false);

                    TenDelegateTitle.gameObject.SetActive(true);
                    TenDelegateTitle.text = Localization.instance.Get("GACHA_FreeDes2");
                    TenDelegateDes.gameObject.SetActive(false);
                }
                else
                {
                    PlayerTalkDes.text = Localization.instance.Get("GACHA_HUNTER3_Des3");
                    BPickButton.SetActive(false);
                    BPickButtonLeft.SetActive(false);
                    BPickButtonMiddle.SetActive(true);
                    BPickButtonMiddle.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.instance.Get("GACHA_FreeDelegated");
                    BPickButtonRight.SetActive(false);

                    SinDelegateTitle.gameObject.SetActive(true);
                    SinDelegateTitle.text = Localization.instance.Get("GACHA_FreeDes1");
                    SinDelegateDes.gameObject.SetActive(false);

                    TenDelegateTitle.gameObject.SetActive(true);
                    TenDelegateTitle.text = Localization.instance.Get("GACHA_FreeDes2");
                    TenDelegateDes.gameObject.SetActive(false);
                }
	            break;
	        }
	    }

	    // Balance labels refresh after every page branch that reaches here.
	    GoldPointCount.text = Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.gold.ToString();
		FriendPointCount.text = Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.FP.ToString();
		TicketPointCount.text = Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.gachaticket.ToString();
	}


    /// <summary>
    /// Checks only the single price unless delegateTimes_ is 10. Each currency is tested alone,
    /// never combined. Example: 3 tickets at price 1 and 1000 gold at 150 pass for one draw, but
    /// fail for ten, since 3 &lt; 10 and 1000 &lt; 1500.
    /// </summary>
    private bool IsEnoughGold(int delegateTimes_)
    {
        if (Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.gachaticket < NeedTicketPoint
            && Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.gold < NeedGoldPoint)
        {
            return false;
        }

        if (delegateTimes_ == 10
            && Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.gachaticket < NeedTicketPoint * 10
            && Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.gold < NeedGoldPoint * 10)
        {
            return false;
        }

        return true;
    }

    private void PayTips(bool bSure_)
    {
        if (bSure_)
        {
            // Opens the store on its gold tab.
            Singleton<MenuStore>.ins.Show(null, (int)EClickStatus.ClickGold);
        }
    }

    private void ExpaMaidTips(bool bSure_)
    {
        if (bSure_)
        {
            // RefreshBuy runs as the store's callback, so a capacity purchase takes effect here.
            Singleton<MenuStore>.ins.Show(RefreshBuy);
        }
    }

    private void RefreshBuy()
    {
        GoldPointCount.text = Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.gold.ToString();
        FriendPointCount.text = Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.FP.ToString();
        TicketPointCount.text = Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.gachaticket.ToString();
        // Re-reads capacity so the bag-full checks use any purchased expansion.
        MaidMax = Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.MaxMaidCount;

        Torefesh = true;
    }

    /// <summary>
    /// Runs m_onClose at most once per Initialize by clearing it after the call, then unloads the
    /// menu.
    /// </summary>
    private void OnExit()
	{
        if (m_onClose != null)
        {
            m_onClose();
            m_onClose = null;
        }
		Unload();
	    LobbyIn = true; 
    }

    /// <summary>
    /// Prefers a type 1 entry for the hunter whose interval contains server time, begin inclusive
    /// and end exclusive. Otherwise it falls back to the first type 0 entry. Returns null when
    /// neither exists, and the page setter then shows the bubble instead.
    /// </summary>
    public static GachaUIConfigure GetGachaUIConfigure(int hunterID)
    {
        DateTime dtNow = ServerTime.Now;

        GachaUIConfigure ret = null;
        ret = StaticConfigure.ins.gachaUIConfigures.Find(delegate(GachaUIConfigure x)
        {
            return x.hunterID == hunterID && x.type == 1 && x.dtBegin <= dtNow && x.dtEnd > dtNow;
        });
        if (ret != null) return ret;

        ret = StaticConfigure.ins.gachaUIConfigures.Find(delegate(GachaUIConfigure x)
        {
            return x.hunterID == hunterID && x.type == 0;
        });

        return ret;
    }
}
