/*
 * Runs a store menu with four tabs: props bought with gold, gold packages bought through an
 * external transaction, a month card and VIP. Awake localizes and hides the ItemSrc and ItemGold
 * row templates, and Initialize builds one cloned props row per StaticConfigure Shops entry under
 * ItemPanel. The tab handlers call SetCurrPanel to switch the three manager containers, then
 * rebuild the list, and m_currState records which list is built so a repeat click does nothing.
 * Selecting a row sets SelectID and shows its buy buttons. BuyOne and BuyTen open a confirmation
 * dialog whose callback sends a buy request, and GetStoreInfo handles the reply by updating
 * purchase history, owned counts and gold.
 */
using UnityEngine;
using System;

public class UIMenuStore : MenuRootController
{
	/// <summary>
	/// Invoked once by OnExit and then cleared, so a second OnExit does not call it again.
	/// </summary>
	public System.Action m_onClose;
	public GameObject m_objStoreMgr;
	public GameObject m_objPayMonthMgr; // Month card manager
	public GameObject m_objVIPMgr;	//VIP manager
	public UISprite m_sprTitleHead;

	public UILabel BigName;	         // my big name's Lable
	public UITexture LittelItemImage;	         // my little image

	public UILabel ItemName;         // my item name
	public UILabel ItemDesLine;      // my item Line to print
	public UITexture PlayerImage;    // Player image
	public UILabel PlayerName;       // Player name
	public UILabel PlayerDesLine;    // my item Line to print
	public UILabel GoldCount;        // gold how many

	public UIDraggablePanel ItemPanel;  // draggable panel
	public GameObject ItemSrc;          // BuyPropsItem
	public GameObject ItemGold;          // BuyGoldsItem
	/// <summary>
	/// Props rows cloned from ItemSrc, one per Shops entry, so index i here is also Shops[i] and
	/// the row's IndexID. Set to null while the gold tab's rows are built.
	/// </summary>
	public GameObject[] ListObject;
	/// <summary>
	/// Gold rows cloned from ItemGold, sized to itemsInPurcase so slot i matches itemsInPurcase[i].
	/// Entries with id 1101 or 1102 are skipped and leave null slots, which is why every loop over
	/// this array checks for null.
	/// </summary>
	public GameObject[] m_goldItemList;

	public GameObject ItemDesPanel;     // LittlePanel to show DesLine
	/// <summary>
	/// Index into ListObject and Shops for the selected props row, or -1 for none. Most readers
	/// range-check it before use.
	/// </summary>
	public int SelectID;
	/// <summary>
	/// Tab wanted when the menu opens, stored as an EClickStatus cast to int. Initialize and
	/// SetItemPos read it.
	/// </summary>
	private int m_selectedPanel;
	private EClickStatus m_currClickStatus;
	private UIPayMonth m_payMonthMgr;   // Month card manager
	private UIVIP m_vipMgr;  //VIP manager

	private UIGrid ItemGrid;

	/// <summary>
	/// An EMoneyState cast to byte naming the list currently built. RefreshProps and RefreshGold
	/// return early when it already matches their list.
	/// </summary>
	private byte m_currState;

	public bool LobbyIn = true; //if go->battle ,popmenu Idle set false
	/// <summary>
	/// Index into itemsInPurcase used by MsgBuyMoney when it starts a transaction. It stays -1
	/// until a gold row is pressed.
	/// </summary>
	private int m_selectGoldID;

	//For drag
	private Transform m_itemListTran;
	private UIPanel m_itemListPanel;
	private Vector3 m_startLocalPos;
	private int m_offsetItem;

	public int SelectedPanel{
		get{return m_selectedPanel;}
		set{m_selectedPanel = value;}
	}
	
	/// <summary>
	/// Item id to scroll the props list to after opening, or -1 for no scroll.
	/// </summary>
	private int m_showItemId = -1;
	public int ShowItemId{
		get{return m_showItemId;}
		set{m_showItemId = value;}
	}

	/// <summary>
	/// Quantity sent by the BuyTen button for daily-limited entries, where buyLimit is 1.
	/// OnItemPress and GetStoreInfo set it to the remaining daily allowance. Awake starts it at 10.
	/// </summary>
	private int m_buyMoreCount;
	/// <summary>
	/// BuyTen label of the selected daily-limited row. It is non-null only while such a row is
	/// selected, and GetStoreInfo uses that as its cue to recompute remaining purchases.
	/// </summary>
	private UILabel m_lblBuyMore;

	public UIScrollBar shopScrollBar;

	/// <summary>
	/// Cap on MaxMaidCount for maid expansion purchases. Awake replaces the 250 with the configured
	/// expaMaidMax.
	/// </summary>
	private int m_maidExpaMax = 250;

	public EClickStatus CurrClickStatus{
		get{ return m_currClickStatus;}
		set{ m_currClickStatus = value;}
	}
	
	public void Awake()
	{
		// The templates' button labels are localized before any cloning, so every Instantiate copy
		// inherits the translated text.
		m_sprTitleHead.spriteName = "icon_buyItem";

		(ItemSrc.transform.FindChild("BuyOne").FindChild("Label").GetComponent<UILabel>()).text 
            = Localization.instance.Get("STORE_BuyOne");
        (ItemSrc.transform.FindChild("BuyTen").FindChild("Label").GetComponent<UILabel>()).text 
            = Localization.instance.Get("STORE_BuyTen");

		// The templates are hidden so only clones appear. Clones copy this inactive state, so each
		// build loop calls SetActive(true) on the rows it creates.
		ItemSrc.SetActive(false);
		ItemDesPanel.SetActive(false);
		(ItemGold.transform.FindChild("BuyMoney").FindChild("Label").GetComponent<UILabel>()).text 
            = Localization.instance.Get("STORE_BuyText");
		ItemGold.SetActive(false);
		SelectID = -1;

		// Awake starts the state as props. Initialize sets the same value again before any tab
		// switch.
		m_currState = (byte)EMoneyState._props;

		// recover select item gold id
		m_selectGoldID = -1;

		// set buy more count
		m_buyMoreCount = 10;
		m_lblBuyMore = null;

		// Month card manager
		m_payMonthMgr = gameObject.GetComponent<UIPayMonth>();
		// VIP manager
		m_vipMgr = gameObject.GetComponent<UIVIP>();

		m_maidExpaMax = StaticConfigure.ins.playerAttr.expaMaidMax;

	}
	
    /// <summary>
    /// Initialize the menu store, onClose cannot be null.
    /// </summary>
    /// <param name="onClose">onClose is delegate.</param>
	public void Initialize(Action onClose)
	{
		// A null callback is only logged. OnExit checks for null before invoking.
		this.m_onClose = onClose;
		if (onClose == null) { Debug.Log("onClose!!!"); }
		// ItemGrid is fetched here, not in Awake, so RefreshProps and RefreshGold call Reposition
		// on it only after Initialize has run once.
		ItemGrid = ItemPanel.gameObject.GetComponent<UIGrid>();
		
		SelectID = -1;
		ItemDesPanel.SetActive(false);
		ItemName.text = Localization.instance.Get(string.Empty);
		ItemDesLine.text = Localization.instance.Get(string.Empty);
		
		UIItemIcon96.SetTexture(LittelItemImage, "0");

		// delete all items
		if (ListObject != null)
		{
			// Destroy only takes effect at the end of the frame, so each old row is deactivated
			// first to stop it showing until then. Unlike the other delete loops, this one assumes
			// no null entries, and every build loop fills each slot.
			for (int i = 0; i < ListObject.Length; i ++)
			{
				ListObject[i].SetActive(false);
				Destroy(ListObject[i]);
			}
			ListObject = null;
		}

		// delete gold items a gold tab left
		if (m_goldItemList != null)
		{
			for (int i = 0; i < m_goldItemList.Length; i ++)
			{
				if (m_goldItemList[i] != null)
				{
					// Gold rows are removed with DestroyImmediate. The null check skips the slots
					// left empty for the filtered ids.
					DestroyImmediate(m_goldItemList[i]);
				}
			}
			m_goldItemList = null;
		}

		
		// Initialize titles the list GACHA_MysticalStore, while RefreshProps uses LOBBY_Store for
		// the same list.
		UINPCIcon512.SetTexture(PlayerImage, "npc_dealer_1");

		BigName.text = Localization.instance.Get("GACHA_MysticalStore");
		PlayerName.text = Localization.instance.Get("STORE_Sellers");
		PlayerDesLine.text = Localization.instance.Get("STORE_SellersTalk");
		
		// Gold settings
		GoldCount.text = PlayerInfoManager.ins.LocalPlayer.profile.gold.ToString();
		
		// Item settings
		
		ListObject = new GameObject[StaticConfigure.ins.Shops.Length];
		// Each row shows the entry's Cost, how many the player owns, and the configured item's
		// localized name and icon.
		for (int i = 0; i < ListObject.Length; i++)
		{
			ListObject[i] = Instantiate(ItemSrc) as GameObject;
			ListObject[i].transform.parent = ItemPanel.transform;

			// Scale and position are reset after parenting so each clone starts at the panel
			// origin before the grid lays it out.
			ListObject[i].transform.localScale = new Vector3(1, 1, 1);
			ListObject[i].transform.localPosition = new Vector3(0, 0, 0);
			// IndexID is given the same index used for Shops and ListObject.
			ListObject[i].GetComponent<UIStoreSelectList>().IndexID = i;

			GameObject detailPanel = ListObject[i].transform.FindChild("DetailPanel").gameObject;
			(detailPanel.transform.FindChild("GoldNum").GetComponent<UILabel>()).text = StaticConfigure.ins.Shops[i].Cost.ToString();
            
            // Owned count comes from the first inventory entry whose configid equals the shop
            // entry's ItemId. If there is none, the row shows 0.
            ItemInfo item = PlayerInfoManager.ins.LocalPlayer.items.Find(x => x.configid == StaticConfigure.ins.Shops[i].ItemId);
            if (item != null)
            {
                (detailPanel.transform.FindChild("TotalNum").GetComponent<UILabel>()).text = string.Format("{0}: {1}"
                    , Localization.instance.Get("STORE_HaveTotal"), item.amount);
            }
            else
            {
                (detailPanel.transform.FindChild("TotalNum").GetComponent<UILabel>()).text = string.Format("{0}: 0"
                    , Localization.instance.Get("STORE_HaveTotal"));
            }

			GameObject texObj = ListObject[i].transform.FindChild("ItemImage").gameObject;

            ItemConfigure itemConf = StaticConfigure.ins.items.Find(x => x.ItemId == StaticConfigure.ins.Shops[i].ItemId);
			// If no item configuration matches, the row gets an empty name and the icon key "0".
			if (itemConf != null)
			{
				(ListObject[i].transform.FindChild("Desc").GetComponent<UILabel>()).text = Localization.instance.Get(itemConf.ItemName);
				UIItemIcon96.SetTexture(texObj.GetComponent<UITexture>(), itemConf.ItemIcon);
			}
			else
			{
				(ListObject[i].transform.FindChild("Desc").GetComponent<UILabel>()).text = string.Empty;
				UIItemIcon96.SetTexture(texObj.GetComponent<UITexture>(), "0");
			}

			// hide buy button
			ListObject[i].transform.FindChild("BuyOne").gameObject.SetActive(false);
			ListObject[i].transform.FindChild("BuyTen").gameObject.SetActive(false);

			// active this object
			ListObject[i].SetActive(true);
		}
		
		LobbyIn = true;
		// Forcing props here means a following OnBuyGold sees a different state and rebuilds,
		// instead of returning early.
		m_currState = (byte)EMoneyState._props;

		// reset drag panel pos
		ItemPanel.ResetPosition();

		// A preselected tab is applied after the props rows are built. For gold, RefreshGold then
		// destroys those rows and builds the gold list. Pay month and VIP only switch containers.
		if (m_selectedPanel == (int)EClickStatus.ClickGold){
			OnBuyGold();
		} else if (m_selectedPanel == (int)EClickStatus.ClickPayMonth){
			BtnPayMonth();
		} else if (m_selectedPanel == (int)EClickStatus.ClickVIP){
			BtnVIP();
		}

		// Invoke finds SetItemPos by its name string after 0.2 seconds. Renaming the method breaks
		// this without a compile error.
		Invoke("SetItemPos", 0.2f);
	}
	
	public void SetItemPos(){
		// Scrolling applies only on the props tab and only when ShowItemId has been set.
		if (m_selectedPanel == (int)EClickStatus.ClickProps && m_showItemId != -1){
			SetItemShowPos(m_showItemId);
		}
	}

	void Update()
	{
		// Each release of the R key reapplies the scroll to ShowItemId while the component is
		// enabled.
		if (Input.GetKeyUp(KeyCode.R)){
			SetItemPos();
		}
	}

	// refresh props page
	private void RefreshProps()
	{
		// Switching to props when props are already built keeps the existing rows and selection.
		if (m_currState == (byte)EMoneyState._props)
			return;
		m_currState = (byte)EMoneyState._props;

		// delete gold items
		if (m_goldItemList != null)
		{
			// DestroyImmediate removes the old rows from ItemPanel's children at once, so the
			// ItemGrid.Reposition call at the end lays out only the new rows.
			for (int i = 0; i < m_goldItemList.Length; i ++)
			{
				if (m_goldItemList[i] != null)
				{
					DestroyImmediate(m_goldItemList[i]);
				}
			}
			m_goldItemList = null;
		}

		// delete all items
		if (ListObject != null)
		{
			for (int i = 0; i < ListObject.Length; i ++)
			{
				if (ListObject[i] != null)
				{
					DestroyImmediate(ListObject[i]);
				}
			}
			ListObject = null;
		}

		// Rebuilding drops the selection and empties the description panel, because the old row
		// indices no longer apply.
		SelectID = -1;
		ItemDesPanel.SetActive(false);
		ItemName.text = Localization.instance.Get(string.Empty);
		ItemDesLine.text = Localization.instance.Get(string.Empty);
		UIItemIcon96.SetTexture(LittelItemImage, "0");

		// delete all items
		if (ListObject != null)
		{
			for (int i = 0; i < ListObject.Length; i ++)
			{
				ListObject[i].SetActive(false);
				Destroy(ListObject[i]);
			}
			ListObject = null;
		}
		
		UINPCIcon512.SetTexture(PlayerImage, "npc_dealer_1");
		
		BigName.text = Localization.instance.Get("LOBBY_Store");
		PlayerName.text = Localization.instance.Get("STORE_Sellers");
		PlayerDesLine.text = Localization.instance.Get("STORE_SellersTalk");
		
		// Gold settings
		GoldCount.text = PlayerInfoManager.ins.LocalPlayer.profile.gold.ToString();
		
		// Item settings
		
		ListObject = new GameObject[StaticConfigure.ins.Shops.Length];
		// Same row setup as in Initialize, followed by a grid reposition, which Initialize does
		// not do.
		for (int i = 0; i < ListObject.Length; i++)
		{
			ListObject[i] = Instantiate(ItemSrc) as GameObject;
			ListObject[i].transform.parent = ItemPanel.transform;
			ListObject[i].transform.localScale = new Vector3(1, 1, 1);
			ListObject[i].transform.localPosition = new Vector3(0, 0, 0);
			ListObject[i].GetComponent<UIStoreSelectList>().IndexID = i;

			GameObject detailPanel = ListObject[i].transform.FindChild("DetailPanel").gameObject;
			(detailPanel.transform.FindChild("GoldNum").GetComponent<UILabel>()).text = StaticConfigure.ins.Shops[i].Cost.ToString();
            ItemInfo item = PlayerInfoManager.ins.LocalPlayer.items.Find(x => x.configid == StaticConfigure.ins.Shops[i].ItemId);
            if (item != null)
            {
                (detailPanel.transform.FindChild("TotalNum").GetComponent<UILabel>()).text = string.Format("{0}: {1}"
                    , Localization.instance.Get("STORE_HaveTotal"), item.amount);
            }
            else
            {
                (detailPanel.transform.FindChild("TotalNum").GetComponent<UILabel>()).text = string.Format("{0}: 0"
                    , Localization.instance.Get("STORE_HaveTotal"));
            }

			GameObject texObj = ListObject[i].transform.FindChild("ItemImage").gameObject;
            ItemConfigure itemConf = StaticConfigure.ins.items.Find(x => x.ItemId == StaticConfigure.ins.Shops[i].ItemId);
			if (itemConf != null)
			{
				(ListObject[i].transform.FindChild("Desc").GetComponent<UILabel>()).text = Localization.instance.Get(itemConf.ItemName);
				UIItemIcon96.SetTexture(texObj.GetComponent<UITexture>(), itemConf.ItemIcon);
			}
			else
			{
				(ListObject[i].transform.FindChild("Desc").GetComponent<UILabel>()).text = string.Empty;
				UIItemIcon96.SetTexture(texObj.GetComponent<UITexture>(), "0");
			}

			// hide buy button
			ListObject[i].transform.FindChild("BuyOne").gameObject.SetActive(false);
			ListObject[i].transform.FindChild("BuyTen").gameObject.SetActive(false);

			// active this object
			ListObject[i].SetActive(true);
		}

		// reset drag panel pos
		ItemPanel.ResetPosition();

		// refresh UIGrid to set the loc of items.
		ItemGrid.Reposition();
	}
	
	/// <summary>
	/// Refresh the obj's button.
	/// </summary>
	private void RefreshGold()
	{
		// Returns early when the gold list is already built. BtnPayMonth and BtnVIP reset the
		// state so the list is rebuilt after visiting those tabs.
		if (m_currState == (byte)EMoneyState._money)
			return;
		m_currState = (byte)EMoneyState._money;
		
		ItemDesPanel.SetActive(false);
		ItemName.text = Localization.instance.Get(string.Empty);
		ItemDesLine.text = Localization.instance.Get(string.Empty);
		UIItemIcon96.SetTexture(LittelItemImage, "0");

		// delete all items
		if (ListObject != null)
		{
			for (int i = 0; i < ListObject.Length; i ++)
			{
				if (ListObject[i] != null)
				{
					DestroyImmediate(ListObject[i]);
				}
			}
			ListObject = null;
		}

		// delete gold items
		if (m_goldItemList != null)
		{
			for (int i = 0; i < m_goldItemList.Length; i ++)
			{
				if (m_goldItemList[i] != null)
				{
					DestroyImmediate(m_goldItemList[i]);
				}
			}
			m_goldItemList = null;
		}

		// Gold settings
		GoldCount.text = PlayerInfoManager.ins.LocalPlayer.profile.gold.ToString();

		// Item settings
		m_goldItemList = new GameObject[StaticConfigure.ins.itemsInPurcase.Length];
		for (int i = 0; i < m_goldItemList.Length; i ++)
		{
			if (StaticConfigure.ins.itemsInPurcase[i].id == 1101 || StaticConfigure.ins.itemsInPurcase[i].id == 1102){
				continue;
			}

			// copy a new item
			m_goldItemList[i] = Instantiate(ItemGold) as GameObject;
			m_goldItemList[i].transform.parent = ItemPanel.transform;
			m_goldItemList[i].transform.localScale = new Vector3(1, 1, 1);
			m_goldItemList[i].transform.localPosition = new Vector3(0, 0, 0);
			// The clone's name holds its index. OnGoldPress and OnGoldPressAndroid parse it back
			// with Int32.Parse, and BuyMoney parses it from the pressed button's parent.
			m_goldItemList[i].name = i.ToString();

			GameObject detailPanel = m_goldItemList[i].transform.FindChild("DetailPanel").gameObject;

			(detailPanel.transform.FindChild("GoldNum").GetComponent<UILabel>()).text 
				= StaticConfigure.ins.itemsInPurcase[i].mCost.ToString();
			(detailPanel.transform.FindChild("GoldNumDesc").GetComponent<UILabel>()).text 
				= Localization.instance.Get("STORE_AndroidMB");

			GameObject ItemImage;
			ItemImage = m_goldItemList[i].transform.FindChild("ItemImage").gameObject;

			(m_goldItemList[i].transform.FindChild("Desc").GetComponent<UILabel>()).text 
				= Localization.instance.Get(StaticConfigure.ins.itemsInPurcase[i].name);

			UIItemIcon96.SetTexture(ItemImage.GetComponent<UITexture>(), StaticConfigure.ins.itemsInPurcase[i].goldIcon);

			// The purchase button stays hidden until the row is pressed.
			m_goldItemList[i].transform.FindChild("BuyMoney").gameObject.SetActive(false);
			m_goldItemList[i].SetActive(true);
		}

		// reset drag panel pos
		ItemPanel.ResetPosition();

		// refresh UIGrid to set the loc of items.
		ItemGrid.Reposition();
	}
	
	/// <summary>
	/// Refresh the ios button.
	/// </summary>
	private void RefreshGoldIOS()
	{
		// Same steps as RefreshGold, but the price suffix uses the STORE_IOSMB text.
		if (m_currState == (byte)EMoneyState._money)
			return;
		m_currState = (byte)EMoneyState._money;
		
		ItemDesPanel.SetActive(false);
		ItemName.text = Localization.instance.Get(string.Empty);
		ItemDesLine.text = Localization.instance.Get(string.Empty);
		UIItemIcon96.SetTexture(LittelItemImage, "0");

		// delete all items
		if (ListObject != null)
		{
			for (int i = 0; i < ListObject.Length; i ++)
			{
				if (ListObject[i] != null)
				{
					DestroyImmediate(ListObject[i]);
				}
			}
			ListObject = null;
		}
		
		// delete gold items
		if (m_goldItemList != null)
		{
			for (int i = 0; i < m_goldItemList.Length; i ++)
			{
				if (m_goldItemList[i] != null)
				{
					DestroyImmediate(m_goldItemList[i]);
				}
			}
			m_goldItemList = null;
		}
		
		// Gold settings
		GoldCount.text = PlayerInfoManager.ins.LocalPlayer.profile.gold.ToString();
		
		// Item settings
		m_goldItemList = new GameObject[StaticConfigure.ins.itemsInPurcase.Length];
		for (int i = 0; i < m_goldItemList.Length; i ++)
		{
			if (StaticConfigure.ins.itemsInPurcase[i].id == 1101 || StaticConfigure.ins.itemsInPurcase[i].id == 1102){
				continue;
			}
			
			// copy a new item
			m_goldItemList[i] = Instantiate(ItemGold) as GameObject;
			m_goldItemList[i].transform.parent = ItemPanel.transform;
			m_goldItemList[i].transform.localScale = new Vector3(1, 1, 1);
			m_goldItemList[i].transform.localPosition = new Vector3(0, 0, 0);
			m_goldItemList[i].name = i.ToString();
			
			GameObject detailPanel = m_goldItemList[i].transform.FindChild("DetailPanel").gameObject;
			
			(detailPanel.transform.FindChild("GoldNum").GetComponent<UILabel>()).text 
				= StaticConfigure.ins.itemsInPurcase[i].mCost.ToString();
			(detailPanel.transform.FindChild("GoldNumDesc").GetComponent<UILabel>()).text 
				= Localization.instance.Get("STORE_IOSMB");
			
			GameObject ItemImage;
			ItemImage = m_goldItemList[i].transform.FindChild("ItemImage").gameObject;
			
			(m_goldItemList[i].transform.FindChild("Desc").GetComponent<UILabel>()).text 
				= Localization.instance.Get(StaticConfigure.ins.itemsInPurcase[i].name);
			
			UIItemIcon96.SetTexture(ItemImage.GetComponent<UITexture>(), StaticConfigure.ins.itemsInPurcase[i].goldIcon);
			
			m_goldItemList[i].transform.FindChild("BuyMoney").gameObject.SetActive(false);
			m_goldItemList[i].SetActive(true);
		}
		
		// reset drag panel pos
		ItemPanel.ResetPosition();
		
		// refresh UIGrid to set the loc of items.
		ItemGrid.Reposition();
	}

    /// <summary>
    /// Items for press tutorial.
    /// </summary>
    /// <param name="index_">The index.</param>
    public void OnItemPressTutorial(byte index_)
    {
        // A byte index can never be negative, so only the upper bound matters. Unlike OnItemPress,
        // this path ignores daily limits and item type, shows both buttons, and leaves
        // m_lblBuyMore and m_buyMoreCount unchanged.
        SelectID = index_;
        for (int i = 0; i < ListObject.Length; i++)
        {
            ListObject[i].transform.FindChild("BuyOne").gameObject.SetActive(false);
            ListObject[i].transform.FindChild("BuyTen").gameObject.SetActive(false);
            ListObject[i].transform.FindChild("DetailPanel").gameObject.SetActive(true);

            ItemDesPanel.SetActive(false);
            ItemName.text = Localization.instance.Get(string.Empty);
            ItemDesLine.text = Localization.instance.Get(string.Empty);
            UIItemIcon96.SetTexture(LittelItemImage, "0");
        }
        if (SelectID >= 0 && SelectID < ListObject.Length)
        {
            ListObject[SelectID].transform.FindChild("DetailPanel").gameObject.SetActive(false);
            ListObject[SelectID].transform.FindChild("BuyOne").gameObject.SetActive(true);
            ListObject[SelectID].transform.FindChild("BuyTen").gameObject.SetActive(true);
            
            // The description panel shows the selected entry's configured name, description and
            // icon. The icon key "0" is used when no configuration matches.
            ItemConfigure itemConf = StaticConfigure.ins.items.Find(x => x.ItemId == StaticConfigure.ins.Shops[SelectID].ItemId);
            if (itemConf != null)
            {
                ItemName.text = Localization.instance.Get(itemConf.ItemName);
                ItemDesLine.text = Localization.instance.Get(itemConf.ItemDescription);
                UIItemIcon96.SetTexture(LittelItemImage, itemConf.ItemIcon);
            }
            else
            {
                ItemName.text = Localization.instance.Get(string.Empty);
                ItemDesLine.text = Localization.instance.Get(string.Empty);
                UIItemIcon96.SetTexture(LittelItemImage, "0");
            }
            ItemDesPanel.SetActive(true);
        }
    }

	private void OnItemPress()
	{
		{
			// Every row first returns to showing its detail panel with both buy buttons hidden.
			// Then only the row at SelectID, if it is in range, swaps its detail panel for the
			// buttons that fit its item type and daily limit.
			for (int i = 0; i < ListObject.Length; i++)
			{
				ListObject[i].transform.FindChild("BuyOne").gameObject.SetActive(false);
				ListObject[i].transform.FindChild("BuyTen").gameObject.SetActive(false);
				ListObject[i].transform.FindChild("DetailPanel").gameObject.SetActive(true);
				
				ItemDesPanel.SetActive(false);
				ItemName.text = Localization.instance.Get(string.Empty);
				ItemDesLine.text = Localization.instance.Get(string.Empty);
				UIItemIcon96.SetTexture(LittelItemImage, "0");
			}

			// Cleared so GetStoreInfo updates remaining counts only if the new selection turns out
			// to be daily-limited.
			m_lblBuyMore = null;

			if (SelectID >= 0 && SelectID < ListObject.Length)
			{
				ListObject[SelectID].transform.FindChild("DetailPanel").gameObject.SetActive(false);
				ItemConfigure itemConf = StaticConfigure.ins.items.Find(x => x.ItemId == StaticConfigure.ins.Shops[SelectID].ItemId);
				if (itemConf != null)
				{
                    // Maid expansion items offer only BuyOne, so BuyOne's maid cap checks always
                    // run before buying them.
                    if (itemConf.Type == E_ItemType.ExpaMaid){
                        ListObject[SelectID].transform.FindChild("BuyOne").gameObject.SetActive(true);
				    	ListObject[SelectID].transform.FindChild("BuyTen").gameObject.SetActive(false);
                    }
                    else if (StaticConfigure.ins.Shops[SelectID].buyLimit == 1){
                        ReqBuyHistory reqHis = Singleton<MenuStore>.ins.m_reqBuyHistoryList.purchaseHistory
                            .Find(x => x.id == StaticConfigure.ins.Shops[SelectID].id);
                        if (reqHis != null){
                            // With a limit of 5 and 2 bought today, remaining is 3: both buttons
                            // show, and BuyTen is labeled and sized for 3. With 4 bought, only
                            // BuyOne shows. With 5 or more, the max-times dialog opens, and
                            // confirming it switches to the gold tab.
                            if (GetBuyLimit(StaticConfigure.ins.Shops[SelectID]) - reqHis.dailyPurchaseAmount > 1){
                                ListObject[SelectID].transform.FindChild("BuyOne").gameObject.SetActive(true);
                                ListObject[SelectID].transform.FindChild("BuyTen").gameObject.SetActive(true);
                                m_buyMoreCount = GetBuyLimit(StaticConfigure.ins.Shops[SelectID]) - reqHis.dailyPurchaseAmount;
                                m_lblBuyMore = ListObject[SelectID].transform.FindChild("BuyTen").FindChild("Label").GetComponent<UILabel>();
                                m_lblBuyMore.text = string.Format(Localization.instance.Get("STORE_BuyMore"), m_buyMoreCount);
                            }
                            else if (GetBuyLimit(StaticConfigure.ins.Shops[SelectID]) - reqHis.dailyPurchaseAmount == 1){
                                ListObject[SelectID].transform.FindChild("BuyOne").gameObject.SetActive(true);
                                ListObject[SelectID].transform.FindChild("BuyTen").gameObject.SetActive(false);
                            }
                            else{
                                Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("STORE_BuyMaxTimes"), 
                                    null, BuyMaxTimes);
                            }
                        }
                        else{
                            // With no purchase history today, the full VIP limit is available. A
                            // limit of 1 shows only BuyOne, and more than 1 shows both buttons.
                            m_buyMoreCount = GetBuyLimit(StaticConfigure.ins.Shops[SelectID]);
                            m_lblBuyMore = ListObject[SelectID].transform.FindChild("BuyTen").FindChild("Label").GetComponent<UILabel>();
                            if (m_buyMoreCount == 1)
                            {
                                ListObject[SelectID].transform.FindChild("BuyOne").gameObject.SetActive(true);
                            }
                            else if (m_buyMoreCount > 1)
                            {
                                ListObject[SelectID].transform.FindChild("BuyOne").gameObject.SetActive(true);
                                ListObject[SelectID].transform.FindChild("BuyTen").gameObject.SetActive(true);
                                m_lblBuyMore.text = string.Format(Localization.instance.Get("STORE_BuyMore"), m_buyMoreCount);
                            }
                            else{
                                Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("STORE_BuyMaxTimes"), 
                                    null, BuyMaxTimes);
                            }
                        }
                    }
                    else{
						// Entries without a daily limit always offer one and ten, and BuyTen keeps
						// the standard STORE_BuyTen label.
						ListObject[SelectID].transform.FindChild("BuyOne").gameObject.SetActive(true);
						ListObject[SelectID].transform.FindChild("BuyTen").gameObject.SetActive(true);
						ListObject[SelectID].transform.FindChild("BuyTen").FindChild(
						    "Label").GetComponent<UILabel>().text = Localization.instance.Get("STORE_BuyTen");
					}

					ItemName.text = Localization.instance.Get(itemConf.ItemName);
					ItemDesLine.text = Localization.instance.Get(itemConf.ItemDescription);
					UIItemIcon96.SetTexture(LittelItemImage, itemConf.ItemIcon);
				}
				else
				{
					ItemName.text = Localization.instance.Get(string.Empty);
					ItemDesLine.text = Localization.instance.Get(string.Empty);
					UIItemIcon96.SetTexture(LittelItemImage, "0");
				}
				ItemDesPanel.SetActive(true);
			}
		}
	}

	private void BuyMaxTimes(bool bSure_)
	{
		// Confirming the purchase-limit dialog opens the gold tab.
		if (bSure_){
			OnBuyGold();
		}
	}
	
	private void OnGoldPress(GameObject obj_)
	{
        // Stores the pressed row's index for BuyMoney's later purchase, then reuses the Android
        // display handling. No purchase starts here.
        m_selectGoldID = Int32.Parse(obj_.name);
        OnGoldPressAndroid(obj_);
	}
	
	private void OnGoldPressAndroid(GameObject obj_)
	{
		int id = Int32.Parse(obj_.name);

		// make items for sold default
		for (int i = 0; i < m_goldItemList.Length; i ++)
		{
			if (m_goldItemList[i] != null)
			{
				// Hides every row's purchase button so that only the pressed row's button shows.
				// Null slots from the filtered ids are skipped.
				m_goldItemList[i].transform.FindChild("BuyMoney").gameObject.SetActive(false);
			}
			
			ItemDesPanel.SetActive(false);
			ItemName.text = Localization.instance.Get(string.Empty);
			ItemDesLine.text = Localization.instance.Get(string.Empty);
			UIItemIcon96.SetTexture(LittelItemImage, "0");
		}

		// For an in-range index, shows that row's purchase button and its name, description and
		// icon in the description panel.
		if (id >= 0 && id < m_goldItemList.Length)
		{
			m_goldItemList[id].transform.FindChild("BuyMoney").gameObject.SetActive(true);
			
			ItemName.text = Localization.instance.Get(StaticConfigure.ins.itemsInPurcase[id].name);
			ItemDesLine.text = Localization.instance.Get(StaticConfigure.ins.itemsInPurcase[id].description);
			UIItemIcon96.SetTexture(LittelItemImage, StaticConfigure.ins.itemsInPurcase[id].goldIcon);
			ItemDesPanel.SetActive(true);
		}
		Debug.Log("obj_: " + obj_.name );
	}
	
	private void OnGoldPressIOS(GameObject obj_)
	{
		// Same display steps as OnGoldPressAndroid, but it does not set m_selectGoldID.
		int id = Int32.Parse(obj_.name);
		
		// make items for sold default
		for (int i = 0; i < m_goldItemList.Length; i ++)
		{
			if (m_goldItemList[i] != null)
			{
				m_goldItemList[i].transform.FindChild("BuyMoney").gameObject.SetActive(false);
			}
			
			ItemDesPanel.SetActive(false);
			ItemName.text = Localization.instance.Get(string.Empty);
			ItemDesLine.text = Localization.instance.Get(string.Empty);
			UIItemIcon96.SetTexture(LittelItemImage, "0");
		}
		
		if (id >= 0 && id < m_goldItemList.Length)
		{
			m_goldItemList[id].transform.FindChild("BuyMoney").gameObject.SetActive(true);
			
			ItemName.text = Localization.instance.Get(StaticConfigure.ins.itemsInPurcase[id].name);
			ItemDesLine.text = Localization.instance.Get(StaticConfigure.ins.itemsInPurcase[id].description);
			UIItemIcon96.SetTexture(LittelItemImage, StaticConfigure.ins.itemsInPurcase[id].goldIcon);
			ItemDesPanel.SetActive(true);
		}
		Debug.Log("obj_: " + obj_.name );
	}
	
	/// <summary>
	/// Buy Money
	/// </summary>
	/// <param name="obj_">Object</param>
	private void BuyMoney( GameObject obj_ )
	{
		// The index is read from the button's parent, which is the gold row RefreshGold named with
		// its itemsInPurcase index.
		Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("STORE_SureBuy"), null, MsgBuyMoney);
		m_selectGoldID = Int32.Parse(obj_.transform.parent.name);
		Debug.Log("BuyMoneyBtn: " + m_selectGoldID );
	}

	private void MsgBuyMoney( bool bSure_ )
	{
		// With the GameDefine flag on and the dialog confirmed, a transaction starts for the
		// selected entry's id, and MenuStore's RefreshBuyGold is the completion callback. With the
		// flag off, an informational box shows whatever the answer.
		if (GameDefine.ins.MOBAGE){
			if ( bSure_ )
			{
				MobageClient.Instance.CreateTransaction(StaticConfigure.ins.itemsInPurcase[m_selectGoldID].id,
				                                        Singleton<MenuStore>.ins.RefreshBuyGold);
			}
		}else{
			Singleton<MenuMessageBox>.ins.Show("mobage close", string.Empty);
		}
	}

	/// <summary>
	/// Only re-reads the local profile gold into the label. It does not query the server.
	/// </summary>
	public void RefreshBuyGold(){
		// reset gold
		GoldCount.text = PlayerInfoManager.ins.LocalPlayer.profile.gold.ToString();
	}

	private void GetGoldInfo(SimpleJson.JsonObject data_)
	{
		// When StandardErrorHandler returns true, the reply is dropped and nothing updates.
		if ( data_.StandardErrorHandler()) return;
		GoldCount.text = PlayerInfoManager.ins.LocalPlayer.profile.gold.ToString();

        // show message
        Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("STORE_BuySuccess"), string.Empty);
	}

	private void GetStoreInfo(SimpleJson.JsonObject data)
	{
		if (data.StandardErrorHandler()) return;

        // The buy reply replaces MenuStore's whole purchase-history list, which OnItemPress later
        // reads for remaining counts.
        Singleton<MenuStore>.ins.m_reqBuyHistoryList = data.ToString().FromJSonString<ReqBuyHistoryList>();
        // Remaining counts are recomputed only for a daily-limited selection. For example, a limit
        // of 5 with 4 bought now hides BuyTen, and 5 bought hides both buttons. With more than one
        // left, the BuyTen label and quantity shrink to match.
        if (Singleton<MenuStore>.ins.m_reqBuyHistoryList.purchaseHistory != null && null != m_lblBuyMore){
            ReqBuyHistory reqHis = Singleton<MenuStore>.ins.m_reqBuyHistoryList.purchaseHistory
                .Find(x => x.id == StaticConfigure.ins.Shops[SelectID].id);
            if (reqHis != null){
                if (GetBuyLimit(StaticConfigure.ins.Shops[SelectID]) - reqHis.dailyPurchaseAmount > 1){
                    m_buyMoreCount = GetBuyLimit(StaticConfigure.ins.Shops[SelectID]) - reqHis.dailyPurchaseAmount;
                    m_lblBuyMore.text = string.Format(Localization.instance.Get("STORE_BuyMore"), m_buyMoreCount);
                }
                else if (GetBuyLimit(StaticConfigure.ins.Shops[SelectID]) - reqHis.dailyPurchaseAmount == 1){
                    ListObject[SelectID].transform.FindChild("BuyTen").gameObject.SetActive(false);
                }
                else{
                    ListObject[SelectID].transform.FindChild("BuyOne").gameObject.SetActive(false);
                    ListObject[SelectID].transform.FindChild("BuyTen").gameObject.SetActive(false);
                }
            }
        }

		if (SelectID >= 0 && SelectID < ListObject.Length)
		{
			// The owned count on the bought row is refreshed from the local inventory, the same
			// way the build loops compute it.
			GameObject detailPanel = ListObject[SelectID].transform.FindChild("DetailPanel").gameObject;
            ItemInfo item = PlayerInfoManager.ins.LocalPlayer.items.Find(x => x.configid == StaticConfigure.ins.Shops[SelectID].ItemId);
            if (item != null)
            {
                (detailPanel.transform.FindChild("TotalNum").GetComponent<UILabel>()).text 
                    = string.Format("{0}: {1}", Localization.instance.Get("STORE_HaveTotal"), item.amount);
            }
            else
            {
                (detailPanel.transform.FindChild("TotalNum").GetComponent<UILabel>()).text 
                    = string.Format("{0}: 0", Localization.instance.Get("STORE_HaveTotal"));
            }

            // show message
            ItemConfigure itemConf = StaticConfigure.ins.items.Find(x => x.ItemId == StaticConfigure.ins.Shops[SelectID].ItemId);
            // A maid expansion purchase reports the new MaxMaidCount against the m_maidExpaMax
            // cap. Other items get the generic success text.
            if (itemConf != null && itemConf.Type == E_ItemType.ExpaMaid){
                string msg = string.Format(Localization.instance.Get("STORE_BuySuccessExpaMaid"),
                    PlayerInfoManager.ins.LocalPlayer.profile.MaxMaidCount,m_maidExpaMax) ;
                Singleton<MenuMessageBox>.ins.Show(msg, string.Empty);
            }
            else{
                Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("STORE_BuySuccessItem"), string.Empty);
            }
		}
		GoldCount.text = PlayerInfoManager.ins.LocalPlayer.profile.gold.ToString();
	}
	
	private void BuyOne()
	{
        // Maid expansion data is matched by the shop entry's ItemId against maidExpansion ids. The
        // cap checks apply only when both configurations exist and the type is ExpaMaid.
        ItemConfigure itemConf = StaticConfigure.ins.items.Find(x => x.ItemId == StaticConfigure.ins.Shops[SelectID].ItemId);
        MaidExpansion maidExpans = StaticConfigure.ins.maidExpansion.Find(x => x.id == StaticConfigure.ins.Shops[SelectID].ItemId);
        if (itemConf != null && maidExpans != null && itemConf.Type == E_ItemType.ExpaMaid){
            // With a cap of 250, a count of 240 and an itemSum of 20, the room left is 10, which
            // is less than 20, so the second check refuses the purchase. A count of 250 or more is
            // refused by the first check.
            if (PlayerInfoManager.ins.LocalPlayer.profile.MaxMaidCount >= m_maidExpaMax){
                Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("STORE_ExpaMaidLimit"), 
                    string.Empty);
                return;
            }
            if (m_maidExpaMax - PlayerInfoManager.ins.LocalPlayer.profile.MaxMaidCount < maidExpans.itemSum){
                Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("STORE_BigExpaMaidLimit"), 
                    string.Empty);
                return;
            }
        }

        Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("STORE_SureBuyItem"), null, MsgBuyOne);
	}
	
	private void BuyTen()
	{
        // No checks happen before the dialog. Gold and carry limits are checked in MsgBuyTen after
        // confirmation.
        Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("STORE_SureBuyItem"), null, MsgBuyTen);
	}
	
	private void MsgBuyOne( bool bSure_ )
	{
		if ( bSure_ )
		{
			// Nothing is sent while the connection state is Local or when no valid row is
			// selected.
			if (MonoSingleton<WWWConnect>.ins.State != E_ConnectionState.Local 
			    && SelectID >= 0 && SelectID < ListObject.Length)
			{
				if (StaticConfigure.ins.Shops[SelectID].Cost > PlayerInfoManager.ins.LocalPlayer.profile.gold)
				{
                    Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("STORE_NoGold"), string.Empty);
				}
                else
                {
                    ItemInfo item = PlayerInfoManager.ins.LocalPlayer.items.Find(x => x.configid == StaticConfigure.ins.Shops[SelectID].ItemId);
    				if (item != null){
                        // A CarryLimit of 0 or less means unlimited. Otherwise, buying one is
                        // allowed only below the limit: owning 98 of 99 is allowed, owning 99 is
                        // refused.
                        if (item.amount < item.CachedConf.CarryLimit || item.CachedConf.CarryLimit <= 0){
                            SimpleJson.JsonObject obj_ = new SimpleJson.JsonObject();
                            // goodsid is the shop entry id, not the item id. The reply goes to
                            // GetStoreInfo.
                            obj_.Add("goodsid", StaticConfigure.ins.Shops[SelectID].id);
                            obj_.Add("amount", 1);
                            MonoSingleton<WWWConnect>.ins.Request(
                                "area.playerHandler.buy", obj_,
                                E_SignalType.OnPlayerChange, GetStoreInfo);
                        }
                        else{
                            Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("STORE_BagIsFull"),string.Empty);
                        }
					}
    				else{
                        SimpleJson.JsonObject obj_ = new SimpleJson.JsonObject();
                        obj_.Add("goodsid", StaticConfigure.ins.Shops[SelectID].id);
                        obj_.Add("amount", 1);
                        MonoSingleton<WWWConnect>.ins.Request(
                            "area.playerHandler.buy", obj_,
                            E_SignalType.OnPlayerChange, GetStoreInfo);
					}
                }
			}
		}
	}
	
	private void MsgBuyTen( bool bSure_ )
	{
		// This handler runs only when the dialog is confirmed and the connection state is not
		// Local.
		if ( bSure_ && MonoSingleton<WWWConnect>.ins.State != E_ConnectionState.Local)
		{
			if ( SelectID >= 0 && SelectID < ListObject.Length )
			{
                // check gold
                if (StaticConfigure.ins.Shops[SelectID].buyLimit == 1)
                {
                    // For daily-limited entries, the gold check covers the remaining allowance.
                    // For example, a cost of 30 with 3 remaining needs 90 gold. Other entries need
                    // ten times the cost.
                    if (StaticConfigure.ins.Shops[SelectID].Cost * m_buyMoreCount 
                        > PlayerInfoManager.ins.LocalPlayer.profile.gold)
                    {
                        Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("STORE_NoGold"), string.Empty);
                        return;
                    }
                }
                else
                {
                    if (StaticConfigure.ins.Shops[SelectID].Cost * 10 
                        > PlayerInfoManager.ins.LocalPlayer.profile.gold)
                    {
                        Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("STORE_NoGold"), string.Empty);
                        return;
                    }
                }
			}
            ItemInfo item = PlayerInfoManager.ins.LocalPlayer.items.Find(x => x.configid == StaticConfigure.ins.Shops[SelectID].ItemId);
            if (item != null){
                // Checks that room for the amount sent fits under the carry limit. For example, ten
                // under a limit of 99 requires at most 89 owned. A CarryLimit of zero or less means
                // no limit.
                int buyCount = StaticConfigure.ins.Shops[SelectID].buyLimit == 1 ? m_buyMoreCount : 10;
                if (item.amount + buyCount <= item.CachedConf.CarryLimit || item.CachedConf.CarryLimit <= 0){
                    SimpleJson.JsonObject obj_ = new SimpleJson.JsonObject();
                    obj_.Add("goodsid", StaticConfigure.ins.Shops[SelectID].id);
                    // The amount sent matches the quantity used in the gold and carry checks.
                    if (StaticConfigure.ins.Shops[SelectID].buyLimit == 1){
                        obj_.Add("amount", m_buyMoreCount);
                    }
                    else{
                        obj_.Add("amount", 10);
                    }
                    MonoSingleton<WWWConnect>.ins.Request(
                        "area.playerHandler.buy", obj_,
                        E_SignalType.OnPlayerChange, GetStoreInfo);
                }
                else{
                    Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("STORE_BagIsFull"),string.Empty);
                }
            }
            else{
                SimpleJson.JsonObject obj_ = new SimpleJson.JsonObject();
                obj_.Add("goodsid", StaticConfigure.ins.Shops[SelectID].id);
                if (StaticConfigure.ins.Shops[SelectID].buyLimit == 1){
                    obj_.Add("amount", m_buyMoreCount);
                }
                else{
                    obj_.Add("amount", 10);
                }
                MonoSingleton<WWWConnect>.ins.Request(
                    "area.playerHandler.buy", obj_,
                    E_SignalType.OnPlayerChange, GetStoreInfo);
            }
		}
	}
	
	private void OnBuyProps()
	{
		m_sprTitleHead.spriteName = "icon_buyItem";
		// The click status is set first because SetCurrPanel chooses which container to activate
		// from it.
		m_currClickStatus = EClickStatus.ClickProps;

		SetCurrPanel(m_currClickStatus);

		// RefreshProps runs after the store container is active, and it skips the rebuild if props
		// are already built.
		RefreshProps();
		Debug.Log("OnBuyProps");
	}
	
	private void OnBuyGold()
	{
		// RefreshGold is used here, so the gold list shows the STORE_AndroidMB price text.
		m_sprTitleHead.spriteName = "icon_buyGold";
		m_currClickStatus = EClickStatus.ClickGold;
		
		SetCurrPanel(m_currClickStatus);

        // for Android
        RefreshGold();

		Debug.Log("OnBuyGold");
	}

	private void BtnPayMonth()
	{
		// set flash
		m_currState = (byte)EMoneyState._none;
		m_currClickStatus = EClickStatus.ClickPayMonth;

		SetCurrPanel(m_currClickStatus);

		Debug.Log("BtnPayMonth");
	}

	private void BtnVIP()
	{
		// Same reset as in BtnPayMonth, so a later store tab rebuilds its list.
		m_currState = (byte)EMoneyState._none;
		m_currClickStatus = EClickStatus.ClickVIP;

		SetCurrPanel(m_currClickStatus);

		Debug.Log("BtnVIP");
	}

	private void SetCurrPanel(EClickStatus clickStatus_)
	{
		// Exactly one of the three containers ends up active. The month card and VIP managers are
		// initialized on each switch, after their container is activated.
		switch( clickStatus_){
		case EClickStatus.ClickProps:
		case EClickStatus.ClickGold:
			m_objPayMonthMgr.SetActive(false);
			m_objVIPMgr.SetActive(false);
			m_objStoreMgr.SetActive(true);
			break;
		case EClickStatus.ClickPayMonth:
			m_objPayMonthMgr.SetActive(true);
			m_objVIPMgr.SetActive(false);
			m_objStoreMgr.SetActive(false);
			m_payMonthMgr.InitPayMonth();
			break;
		case EClickStatus.ClickVIP:
			m_objPayMonthMgr.SetActive(false);
			m_objVIPMgr.SetActive(true);
			m_objStoreMgr.SetActive(false);
			m_vipMgr.InitVIP();
			break;
		default:
			// An unlisted status changes no container and is only logged.
			Debug.Log("ClickStatus...ERROR");
			break;
		}
	}

	private void SetItemShowPos(int id_){
		// all items fit in the view, no scrolling needed.
		if (StaticConfigure.ins.Shops.Length <= ItemPanel.transform.GetComponent<UIPanel>().clipRange.z / ItemGrid.cellHeight){
			return;
		}

		// Linear search by item id. An id not found in Shops leaves the scroll bar where it is.
		for (int i = 0; i < StaticConfigure.ins.Shops.Length; i ++){
			if (StaticConfigure.ins.Shops[i].ItemId == id_){
				// The scroll value is the item's row divided by the rows that scroll out of view. For
				// example, row 2 of 10 with 6 visible rows gives 0.5. Only the first shop entry with
				// this item id is used.
				shopScrollBar.scrollValue = (i/(float)(StaticConfigure.ins.Shops.Length - ItemPanel.transform.GetComponent<UIPanel>().clipRange.z / ItemGrid.cellHeight));
				return;
			}
		}
	}

	private E_ItemType GetItemType(int itemId_){
		// Returns the configured type, or None when no item configuration has this id.
		ItemConfigure itemConf = StaticConfigure.ins.items.Find(x => x.ItemId == itemId_);
		if (itemConf != null)
		{
			return itemConf.Type;
		}
		return E_ItemType.None;
	}

    private int GetBuyLimit(ShopConfigure shopConf_)
    {
        // Picks the shop entry's limit for the player's VIP level. For example, a vipLv equal to
        // EBuyVIPlevel.VIP3 returns vip3Limit. A level matching none of the listed cases gets 10.
        switch (PlayerInfoManager.ins.LocalPlayer.profile.vipLv)
        {
        case (int)EBuyVIPlevel.VIP0:	return shopConf_.vip0Limit;
        case (int)EBuyVIPlevel.VIP1:	return shopConf_.vip1Limit;
        case (int)EBuyVIPlevel.VIP2:	return shopConf_.vip2Limit;
        case (int)EBuyVIPlevel.VIP3:	return shopConf_.vip3Limit;
        case (int)EBuyVIPlevel.VIP4:	return shopConf_.vip4Limit;
        case (int)EBuyVIPlevel.VIP5:	return shopConf_.vip5Limit;
        case (int)EBuyVIPlevel.VIP6:	return shopConf_.vip6Limit;
        case (int)EBuyVIPlevel.VIP7:	return shopConf_.vip7Limit;
        case (int)EBuyVIPlevel.VIP8:	return shopConf_.vip8Limit;
        case (int)EBuyVIPlevel.VIP9:	return shopConf_.vip9Limit;
        case (int)EBuyVIPlevel.VIP10:	return shopConf_.vip10Limit;
        default:
            return 10;
        }
    }

	private void OnExit()
	{
		// The close callback runs before the rows are reset and Unload is called, and it is
		// cleared so it fires only once per Initialize.
		if (m_onClose != null)
		{
			m_onClose();
			m_onClose = null;
		}

		// initialize menu store
		if (ListObject != null)
		{
			// Each entry in ListObject is assumed non-null here. Only the buy buttons are hidden,
			// and the rows themselves are kept for the next Initialize to destroy.
			for (int i = 0; i < ListObject.Length; i ++)
			{
				ListObject[i].transform.FindChild("BuyOne").gameObject.SetActive(false);
				ListObject[i].transform.FindChild("BuyTen").gameObject.SetActive(false);
			}
		}
		SelectID = -1;

		// SelectID is cleared before Unload so a reopened menu starts with no selection.
		Unload();
		LobbyIn = true;
	}
}
