/*
 * Drives the assist-boss menu, which has a boss list, a boss detail view, a reward view and a log
 * view. Each view is a GameObject that is switched on or off, and m_currState and m_lastState
 * record which view is showing and which came before it. The list rows are built from the shared
 * boss list in PlayerInfoManager. Each row's GameObject name holds the boss owner's player id, or
 * "-1" for the local player, and OnClickItem reads that name to decide where to go next. Server
 * calls through WWWConnect (getKiller, forceRebirth, getSocBossList, getAttackReward) finish in
 * callbacks that fill or rebuild the views. Initialize must run first, because every other method
 * reads the data, grids and player info that it sets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The selection fields (player id, boss id and level) are set when a row is clicked. Every later
/// button handler and server request reads them, so they must be set before any detail or reward
/// action runs.
/// </summary>
public class UIMenuAssistBoss : MenuRootController {

	/// <summary>
	/// OnExit invokes this callback once and then clears it.
	/// </summary>
	public Action m_onClose;

	public UITexture m_texBg;
	public UITexture m_texDetailBg;
	public UITexture m_texRewardBg;

	//ABMgr
	public GameObject m_objListABMgr;
	/// <summary>
	/// These are the root objects of the list, detail, log and reward views. Navigation methods
	/// switch them on and off and keep m_currState in step.
	/// </summary>
	public GameObject m_objDetailABMgr;
	public GameObject m_objLogABMgr;
	public GameObject m_objRewardABMgr;

	//AssistBoss
	public GameObject m_objInfoMgr;
	/// <summary>
	/// These are the row templates. RefreshList and RefreshLog clone them, and Initialize hides the
	/// templates themselves.
	/// </summary>
	public GameObject m_listABItem;
	public GameObject m_logABItem;
	/// <summary>
	/// These parts of the detail view are filled by InitDetailAB.
	/// </summary>
	public GameObject m_detailBossElement;
	public GameObject m_detailBossInfo;
	public GameObject m_detailKillReward;

	/// <summary>
	/// These are the matching parts of the reward view, filled by InitRewardAB.
	/// </summary>
	public GameObject m_rewardBossElement;
	public GameObject m_rewardBossInfo;
	public GameObject m_rewardKillReward;

	/// <summary>
	/// This label shows the local player's SP against the configured maximum. It is refreshed on
	/// every list rebuild.
	/// </summary>
	public UILabel m_tipsPoint;
	/// <summary>
	/// These are the popups for attacking with an item and for charging. Each shows either an "ok"
	/// or a "buy" child, depending on what the player holds.
	/// </summary>
	public GameObject m_tipsAttackMgr;
	public GameObject m_tipsChargeMgr;
	public GameObject m_attackOk;
	public GameObject m_attackBuy;
	public GameObject m_chargePoint;
	public GameObject m_chargeItem;
	public GameObject m_chargeOkPoint;
	public GameObject m_chargeBuyPoint;
	public GameObject m_chargeOkItem;
	public GameObject m_chargeBuyItem;
	public UILabel m_infoContent;

	/// <summary>
	/// Each draggable panel's GameObject also carries the UIGrid that Initialize fetches. Rows are
	/// parented under the panel so the grid can lay them out.
	/// </summary>
	public UIDraggablePanel m_listDragePanel;
	public UIDraggablePanel m_logDragePanel;
	private UIGrid m_listGrid;
	private UIGrid m_logGrid;

	[HideInInspector]
	public FriendInfo m_friendInfoMe;
	/// <summary>
	/// These hold the instantiated rows. They are destroyed and rebuilt on every refresh.
	/// </summary>
	private GameObject[] m_listItems = null;
	private GameObject[] m_logItems = null;

	/// <summary>
	/// The pink tint is applied to the pad of every row that uses the normal "Content" layout.
	/// </summary>
	private Color32 m_colorPink = new Color32(248,136,136,168);
	private Color32 m_colorGray = new Color32(128,128,128,200);
	/// <summary>
	/// This is the countdown state. It is set only when the first list row uses the "ContentMe"
	/// layout, and Update ticks the countdown while the label is active.
	/// </summary>
	private GameObject m_objReliveTime;
	private UILabel m_lblReliveTime;
	private DateTime m_dtReliveTime;
	private int m_secReliveTime;
	/// <summary>
	/// This is cleared whenever the reward view is filled and set after a successful reward reply.
	/// It stops a second reward request for the same view.
	/// </summary>
	private bool m_isGetRewarded;
	/// <summary>
	/// This holds the Time.time of the last countdown tick. It is used to limit label updates to
	/// about once per second.
	/// </summary>
	private float m_lastTime;
	/// <summary>
	/// A value of 0 means nothing is selected. BtnGetOneReward relies on this to skip its request.
	/// </summary>
	private int m_currBossId;
	private int m_currBossLv;
	private int m_currPlayerId;
	private StateAB m_currState;
	private StateAB m_lastState;
	private AssistBossDetail m_assistBossDetail;
	private AssistBossData m_assistBossData;
	/// <summary>
	/// This is filled by OnKillerInfoAB before it calls InitRewardAB, which reads the killer's
	/// name, level and picture from it.
	/// </summary>
	private FriendInfo m_killInfo;
	/// <summary>
	/// These are the element sprite names that GetBossElement returns for gas, solid and liquid
	/// bosses.
	/// </summary>
	private const string m_imgVapour = "img_element_Vapour";
	private const string m_imgSolid = "img_element_solid";
	private const string m_imgLiquid = "img_element_liquid";

	/// <summary>
	/// The setup order matters. State, data, grids, hidden templates, a cleared selection and the
	/// local player info must all exist before RefreshList runs at the end.
	/// </summary>
	public void Initialize(Action onClose){
		m_onClose = onClose;
		m_currState = StateAB.List;

		if(null == m_assistBossDetail){
			// The detail helper is created only once, so it is reused if Initialize is called
			// again.
			m_assistBossDetail = new AssistBossDetail();
		}

		m_assistBossData = Singleton<PlayerInfoManager>.ins.AssistBossData;
		m_listGrid = m_listDragePanel.gameObject.GetComponent<UIGrid>();
		m_logGrid = m_logDragePanel.gameObject.GetComponent<UIGrid>();

		// Instantiate copies the template's inactive state, which is why RefreshList activates
		// each clone.
		if(m_listABItem.activeSelf){
			m_listABItem.SetActive(false);
		}

		if(m_logABItem.activeSelf){
			m_logABItem.SetActive(false);
		}

		// Starting with 0 means the reward button does nothing until a row is clicked.
		m_currPlayerId = 0;
		m_currBossId = 0;
		m_currBossLv = 0;

		m_lastTime = Time.time;
		m_friendInfoMe = FriendInfo.CreateByPlayer(Singleton<PlayerInfoManager>.ins.LocalPlayer);

		UIBGTexture.SetTexture(m_texBg, "bg_17");
		UIBGTexture.SetTexture(m_texDetailBg, "bg_24");
		UIBGTexture.SetTexture(m_texRewardBg, "bg_24");

		// The list is built last because it reads every field set above.
		RefreshList();
	}
	
	/// <summary>
	/// Update polls every frame, but it ticks the countdown only while a countdown label exists and
	/// is active.
	/// </summary>
	private void Update(){
		if(null != m_objReliveTime && m_objReliveTime.activeSelf){
			UpdateReliveTime();
		}
	}

	/// <summary>
	/// The countdown updates only after more than one second of game time has passed. For example,
	/// with m_lastTime at 8.9 and Time.time at 10.0, the gap is 1.1, so it runs and m_lastTime
	/// becomes 10.0. Once the rebirth time is no longer after server time, the list is rebuilt.
	/// That rebuild clears the countdown fields and restores them only if the first row is still
	/// reviving.
	/// </summary>
	private void UpdateReliveTime(){
		if((Time.time - m_lastTime) > 1){
			m_lastTime = Time.time;
			m_dtReliveTime.AddSeconds(-1);
			if(m_dtReliveTime > ServerTime.Now){
				m_lblReliveTime.text = string.Format(Localization.instance.Get("ASSISTB_MeReliveTime"),(m_dtReliveTime - ServerTime.Now).FormatStringHour());
			}else{
				m_lblReliveTime.text = string.Format(Localization.instance.Get("ASSISTB_MeReliveTime"),(ServerTime.Now - ServerTime.Now).FormatStringHour());
				RefreshList();
			}
		}
	}

	/// <summary>
	/// DestroyImmediate removes the old rows at once rather than at the end of the frame. This
	/// keeps them out of the grid's Reposition call later in the same method.
	/// </summary>
	private void RefreshList(){
		m_listDragePanel.ResetPosition();

		if(null != m_listItems){
			for(int i=0; i<m_listItems.Length; ++i){
				DestroyImmediate(m_listItems[i]);
			}

			m_listItems = null;
		}

		// These stay null unless this rebuild finds the first row still reviving, and while they
		// are null Update skips the countdown.
		m_objReliveTime = null;
		m_lblReliveTime = null;

		m_tipsPoint.text = Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.SP+"/"+StaticConfigure.ins.playerAttr.maxASP;
        // A null boss array gives zero rows, so only the old rows are cleared.
        int count = null == m_assistBossData.m_assistBossInfoList.bossInfo ? 0 : m_assistBossData.m_assistBossInfoList.bossInfo.Length;
        m_listItems = new GameObject[count];

		for (int i=0; i<count; ++i) {
            m_listItems[i] = Instantiate( m_listABItem ) as GameObject;
            m_listItems[i].SetActive(true);

            // The row name is the only link from a clicked row back to its data. OnClickItem
            // parses it with int.Parse, so it must stay numeric, with "-1" marking the local
            // player's own boss.
            if(m_assistBossData.m_assistBossInfoList.bossInfo[i].nPlayerID == Singleton<PlayerInfoManager>.ins.LocalPlayer.id){
            	m_listItems[i].name = "-1";
            }else{
            	m_listItems[i].name = m_assistBossData.m_assistBossInfoList.bossInfo[i].nPlayerID.ToString();
            }

            // After reparenting, the local position and scale are reset so every clone starts in
            // the same place and the grid can position it.
            m_listItems[i].transform.parent = m_listDragePanel.transform;
            m_listItems[i].transform.localPosition = Vector3.zero;
            m_listItems[i].transform.localScale = Vector3.one;

            Transform cont = m_listItems[i].transform.FindChild("Content");
            Transform contMe = m_listItems[i].transform.FindChild("ContentMe");

            // The "ContentMe" layout is chosen only for the first row, and only while its rebirth
            // time is still ahead of server time. This test does not check the row's player id.
            // RefreshListAB moves the local player's entry to the front.
            if(m_assistBossData.m_assistBossInfoList.bossInfo[i].nRebirthTime.CPPTime2DateTime() > ServerTime.Now && 0==i){
				cont.gameObject.SetActive(false);

				if(null != m_friendInfoMe){
					// The icon and the countdown come from the local player's info and from the
					// row entry's rebirth time.
					UIMaidIcon128.SetTexture(contMe.FindChild("icon_texture").GetComponent<UITexture>(),m_friendInfoMe.CachedMaid.SpriteName);
					contMe.FindChild("lbl_bossNameLv").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("ASSISTB_MeBossNameLv"),Localization.instance.Get(AssistBossName(m_assistBossData.m_assistBossInfoList.bossInfo[i].nBossID)),m_assistBossData.m_assistBossInfoList.bossInfo[i].nLv);
					m_dtReliveTime = m_assistBossData.m_assistBossInfoList.bossInfo[i].nRebirthTime.CPPTime2DateTime();
					m_secReliveTime = (m_dtReliveTime - ServerTime.Now).Seconds;
					m_objReliveTime = contMe.FindChild("lbl_reliveTime").gameObject;
					m_lblReliveTime = m_objReliveTime.GetComponent<UILabel>();
					// The recall count shown here is 1, written against the daily maximum from
					// GetRecallTimeMax.
					int recallTimes = 1;
					contMe.FindChild("RecallTimes").FindChild("lbl_recallTimes").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("ASSISTB_RecallTime"),recallTimes,GetRecallTimeMax());
				}
            }else{
				contMe.gameObject.SetActive(false);
				// This layout is used for every other row, including the first row when its boss
				// is not reviving. It shows the owner, the boss, the appear and disappear times
				// and the clone count.
				UIMaidIcon128.SetTexture(cont.FindChild("icon_texture").GetComponent<UITexture>(),m_assistBossData.m_assistBossInfoList.bossInfo[i].MaidIcon);
				cont.FindChild("lbl_bossNameLv").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("ASSISTB_BossNameLv"),Localization.instance.Get(AssistBossName(m_assistBossData.m_assistBossInfoList.bossInfo[i].nBossID)),m_assistBossData.m_assistBossInfoList.bossInfo[i].nLv);
				cont.FindChild("lbl_nameLv").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("ASSISTB_NameLv"),m_assistBossData.m_assistBossInfoList.bossInfo[i].sPlayerName,m_assistBossData.m_assistBossInfoList.bossInfo[i].nPlayerLv);
				DateTime appearTime = m_assistBossData.m_assistBossInfoList.bossInfo[i].nRebirthTime.CPPTime2DateTime();
				// The appear time shows month, day and clock time, while the disappear time shows
				// only the clock time.
				cont.FindChild("lbl_appearTime").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("ASSISTB_AppearTime"),appearTime.Month,appearTime.Day,appearTime.ToString("HH:mm:ss"));
				DateTime disappearTime = m_assistBossData.m_assistBossInfoList.bossInfo[i].nEndTime.CPPTime2DateTime();
				cont.FindChild("lbl_disappearTime").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("ASSISTB_DisappearTime"),disappearTime.ToString("HH:mm:ss"));
				cont.FindChild("lbl_clonedNum").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("ASSISTB_ClonedNum"),m_assistBossData.m_assistBossInfoList.bossInfo[i].nClone);
				m_listItems[i].transform.FindChild("pad").GetComponent<UISprite>().color = m_colorPink;
			}
        }

        // The grid is repositioned once, after all rows are parented, so the layout includes every
        // new row.
        m_listGrid.Reposition();
	}

	/// <summary>
	/// This builds the log rows the same way RefreshList builds the boss rows: it destroys the old
	/// rows, clones m_logABItem a fixed 10 times, parents each clone under the log panel and
	/// repositions the grid.
	/// </summary>
	private void RefreshLog(){
		m_logDragePanel.ResetPosition();

		if(null != m_logItems){
			for(int i=0; i<m_logItems.Length; ++i){
				DestroyImmediate(m_logItems[i]);
			}

			m_logItems = null;
		}

		int count = 10;
		m_logItems = new GameObject[count];
		
		for (int i=0; i<count; ++i) {
			m_logItems[i] = Instantiate( m_logABItem ) as GameObject;
			m_logItems[i].SetActive(true);
			
			m_logItems[i].name = "Test";

			m_logItems[i].transform.parent = m_logDragePanel.transform;
			m_logItems[i].transform.localPosition = Vector3.zero;
			m_logItems[i].transform.localScale = Vector3.one;

			Transform cont = m_logItems[i].transform.FindChild("Content");

			UIMaidIcon128.SetTexture(cont.FindChild("icon_texture").GetComponent<UITexture>(),string.Empty);

			cont.FindChild("lbl_tips").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("ASSISTB_KilledBoss"),"NameMe","NameBoss",100);
			cont.FindChild("lbl_nameLv").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("ASSISTB_NameLv"),"Test",100);
		}

        m_logGrid.Reposition();
	}

	/// <summary>
	/// This reads back the id that RefreshList stored in the row name. A "-1" sends the click to
	/// the local player's own boss, and any other number is treated as a friend's player id.
	/// </summary>
	private void OnClickItem(GameObject objGame_){
		int nDBID = int.Parse(objGame_.name);
		if(-1 == nDBID){
			ClickItemMe();
		}else{
			ClickItemFriend(nDBID);
		}
	}

	/// <summary>
	/// The own boss is selected first, because GetSurplusTime looks up m_currPlayerId. The cost is
	/// the remaining whole minutes multiplied by bossCallRelive. For example, 30 minutes at a rate
	/// of 5 costs 150. The confirmation box then passes the player's choice to ClickForceRelive.
	/// </summary>
	private void BtnRecallTimes(){
		m_currPlayerId = (int)m_friendInfoMe.nDBID;
		m_currBossId = GetBossId(m_currPlayerId);
		m_currBossLv = GetBossLv(m_currPlayerId);
		int costNum = GetSurplusTime()*StaticConfigure.ins.playerAttr.bossCallRelive;
		string tips = string.Format(Localization.instance.Get("ASSISTB_RecallCost"),costNum);
		Singleton<MenuMessageBox>.ins.Show(tips,null,ClickForceRelive);
	}

	/// <summary>
	/// The routing follows the own boss's nState. A state of 2 opens the reward view and asks the
	/// server for the killer, and a state of 0 or 1 opens the detail view. Any other state, or
	/// having no own entry, only logs a message.
	/// </summary>
	private void ClickItemMe(){
		//打开奖励界面
		if(BossReward()){
			m_currPlayerId = (int)m_friendInfoMe.nDBID;
			m_currBossId = GetBossId(m_currPlayerId);
			m_currBossLv = GetBossLv(m_currPlayerId);
			m_objListABMgr.SetActive(false);
			m_lastState = StateAB.List;
			m_objRewardABMgr.SetActive(true);
			m_currState = StateAB.Reward;

			OpenRewardUI();

		//打开挑战界面
		}else if(BossAttack()){
			m_currPlayerId = (int)m_friendInfoMe.nDBID;
			m_currBossId = GetBossId(m_currPlayerId);
			m_currBossLv = GetBossLv(m_currPlayerId);
			m_objListABMgr.SetActive(false);
			m_lastState = StateAB.List;
			m_objDetailABMgr.SetActive(true);
			m_currState = StateAB.Detail;

			InitDetailAB();
		}else{
			Debug.Log("Boss ReLiveIng.....");
		}
	}

	/// <summary>
	/// This looks up the selected entry by m_currPlayerId and fills the header, five monster slots
	/// (the boss and up to four clones) and the two reward rows. If the entry is no longer in the
	/// list, it shows the "boss killed" message and returns to the list through BtnDetailBack.
	/// </summary>
	private void InitDetailAB(){
		AssistBossInfo assistBossInfo = StaticConfigureExtension.Find(m_assistBossData.m_assistBossInfoList.bossInfo,x=>x.nPlayerID == m_currPlayerId);

		if(null != assistBossInfo){
			m_detailBossInfo.transform.FindChild("lbl_name").GetComponent<UILabel>().text = assistBossInfo.sPlayerName;
			m_detailBossInfo.transform.FindChild("lbl_lv").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("ASSISTB_DetailBossLv"),assistBossInfo.nLv);
			m_detailBossInfo.transform.FindChild("lbl_clonedNum").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("ASSISTB_ClonedNum"),assistBossInfo.nClone);
			DateTime disappearTime = assistBossInfo.nEndTime.CPPTime2DateTime();
			m_detailBossInfo.transform.FindChild("lbl_disappear").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("ASSISTB_DetailDisappearTime"),disappearTime.ToString("HH:mm:ss"));
			UIMaidIcon128.SetTexture(m_detailBossInfo.transform.FindChild("tex_head").GetComponent<UITexture>(),assistBossInfo.MaidIcon);

			m_detailBossElement.transform.FindChild("Monster0").FindChild("spr_element").GetComponent<UISprite>().spriteName = GetBossElement(0,assistBossInfo.nBossID);
			UIMaidIcon512Whole.SetTexture(m_detailBossElement.transform.FindChild("Monster0").FindChild("tex_monster").GetComponent<UITexture>(),GetBossPicture(assistBossInfo.nBossID));
			// A clone id of 0 marks an empty slot, which gets the "304_1" texture. The slot's
			// element sprite is not set in that case.
			if(0 == assistBossInfo.nCloneID0){
				UIMaidIcon512Whole.SetTexture(m_detailBossElement.transform.FindChild("Monster1").FindChild("tex_monster").GetComponent<UITexture>(),"304_1");
			}else{
				m_detailBossElement.transform.FindChild("Monster1").FindChild("spr_element").GetComponent<UISprite>().spriteName = GetBossElement(1,assistBossInfo.nCloneID0);
				UIMaidIcon512Whole.SetTexture(m_detailBossElement.transform.FindChild("Monster1").FindChild("tex_monster").GetComponent<UITexture>(),GetBossPicture(assistBossInfo.nCloneID0));
			}

			if(0 == assistBossInfo.nCloneID1){
				UIMaidIcon512Whole.SetTexture(m_detailBossElement.transform.FindChild("Monster2").FindChild("tex_monster").GetComponent<UITexture>(),"304_1");
			}else{
				m_detailBossElement.transform.FindChild("Monster2").FindChild("spr_element").GetComponent<UISprite>().spriteName = GetBossElement(2,assistBossInfo.nCloneID1);
				UIMaidIcon512Whole.SetTexture(m_detailBossElement.transform.FindChild("Monster2").FindChild("tex_monster").GetComponent<UITexture>(),GetBossPicture(assistBossInfo.nCloneID1));
			}

			if(0 == assistBossInfo.nCloneID2){
				UIMaidIcon512Whole.SetTexture(m_detailBossElement.transform.FindChild("Monster3").FindChild("tex_monster").GetComponent<UITexture>(),"304_1");
			}else{
				m_detailBossElement.transform.FindChild("Monster3").FindChild("spr_element").GetComponent<UISprite>().spriteName = GetBossElement(3,assistBossInfo.nCloneID2);
				UIMaidIcon512Whole.SetTexture(m_detailBossElement.transform.FindChild("Monster3").FindChild("tex_monster").GetComponent<UITexture>(),GetBossPicture(assistBossInfo.nCloneID2));
			}

			if(0 == assistBossInfo.nCloneID3){
				UIMaidIcon512Whole.SetTexture(m_detailBossElement.transform.FindChild("Monster4").FindChild("tex_monster").GetComponent<UITexture>(),"304_1");
			}else{
				m_detailBossElement.transform.FindChild("Monster4").FindChild("spr_element").GetComponent<UISprite>().spriteName = GetBossElement(4,assistBossInfo.nCloneID3);
				UIMaidIcon512Whole.SetTexture(m_detailBossElement.transform.FindChild("Monster4").FindChild("tex_monster").GetComponent<UITexture>(),GetBossPicture(assistBossInfo.nCloneID3));
			}

			// Reward1 shows the k-reward fields of the reward table entry whose id equals the boss
			// level. Its tip shows the next level where that reward changes, or the "no change"
			// text when KillRewardNextLv returns -1.
			m_detailKillReward.transform.FindChild("Reward1").FindChild("lbl_killReward").GetComponent<UILabel>().text = Localization.instance.Get("ASSISTB_KillReward1");
			m_detailKillReward.transform.FindChild("Reward1").FindChild("lbl_killRewardName").GetComponent<UILabel>().text = Localization.instance.Get(KillRewardName());
			m_detailKillReward.transform.FindChild("Reward1").FindChild("lbl_killRewardNum").GetComponent<UILabel>().text = "X"+KillRewardNum();
			if(-1 == KillRewardNextLv()){
				m_detailKillReward.transform.FindChild("Reward1").FindChild("lbl_killTips").GetComponent<UILabel>().text = Localization.instance.Get("ASSISTB_KillRewardNo");
			}else{
				m_detailKillReward.transform.FindChild("Reward1").FindChild("lbl_killTips").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("ASSISTB_KillRewardTips1"),KillRewardNextLv());
			}
			UIItemIcon96.SetTexture(m_detailKillReward.transform.FindChild("Reward1").FindChild("tex_killReward").GetComponent<UITexture>(),KillRewardIcon());

			// Reward2 shows the same data for the p-reward fields, using InRewardNextLv.
			m_detailKillReward.transform.FindChild("Reward2").FindChild("lbl_inReward").GetComponent<UILabel>().text = Localization.instance.Get("ASSISTB_InReward1");
			m_detailKillReward.transform.FindChild("Reward2").FindChild("lbl_inRewardName").GetComponent<UILabel>().text = Localization.instance.Get(InRewardName());
			m_detailKillReward.transform.FindChild("Reward2").FindChild("lbl_inRewardNum").GetComponent<UILabel>().text = "X"+InRewardNum();
			if(-1 == InRewardNextLv()){
				m_detailKillReward.transform.FindChild("Reward2").FindChild("lbl_inTips").GetComponent<UILabel>().text = Localization.instance.Get("ASSISTB_KillRewardNo");
			}else{
				m_detailKillReward.transform.FindChild("Reward2").FindChild("lbl_inTips").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("ASSISTB_InRewardTips1"),InRewardNextLv());
			}
			UIItemIcon96.SetTexture(m_detailKillReward.transform.FindChild("Reward2").FindChild("tex_inReward").GetComponent<UITexture>(),InRewardIcon());
		}else{
			Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("ASSISTB_TipsBossKilled"),string.Empty,UIWidget.Pivot.Center);
			BtnDetailBack();
		}
	}

	/// <summary>
	/// This fills the reward view for the selected entry with the same monster slots as the detail
	/// view, plus the killer block taken from m_killInfo. If the entry is missing, nothing is
	/// changed. It resets m_isGetRewarded so a reward can be requested for this view.
	/// </summary>
	private void InitRewardAB(){
		AssistBossInfo assistBossInfo = StaticConfigureExtension.Find(m_assistBossData.m_assistBossInfoList.bossInfo,x=>x.nPlayerID == m_currPlayerId);

		if(null != assistBossInfo){
			m_isGetRewarded = false;
			m_rewardBossInfo.transform.FindChild("lbl_name").GetComponent<UILabel>().text = assistBossInfo.sPlayerName;
			m_rewardBossInfo.transform.FindChild("lbl_lv").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("ASSISTB_DetailBossLv"),assistBossInfo.nLv);
			m_rewardBossInfo.transform.FindChild("lbl_clonedNum").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("ASSISTB_ClonedNum"),assistBossInfo.nClone);
			UIMaidIcon128.SetTexture(m_rewardBossInfo.transform.FindChild("tex_head").GetComponent<UITexture>(),assistBossInfo.MaidIcon);
			// The kill and reward labels start with fixed "killed" and "not rewarded" texts.
			// OnRewardAB switches the reward label after a successful claim.
			m_rewardBossInfo.transform.FindChild("lbl_isKill").GetComponent<UILabel>().text = Localization.instance.Get("ASSISTB_Killed");
			m_rewardBossInfo.transform.FindChild("lbl_isReward").GetComponent<UILabel>().text = Localization.instance.Get("ASSISTB_NoRewarded");
	
			m_rewardBossElement.transform.FindChild("Monster0").FindChild("spr_element").GetComponent<UISprite>().spriteName = GetBossElement(0,assistBossInfo.nBossID);
			UIMaidIcon512Whole.SetTexture(m_rewardBossElement.transform.FindChild("Monster0").FindChild("tex_monster").GetComponent<UITexture>(),GetBossPicture(assistBossInfo.nBossID));
			if(0 == assistBossInfo.nCloneID0){
				UIMaidIcon512Whole.SetTexture(m_rewardBossElement.transform.FindChild("Monster1").FindChild("tex_monster").GetComponent<UITexture>(),"304_1");
			}else{
				m_rewardBossElement.transform.FindChild("Monster1").FindChild("spr_element").GetComponent<UISprite>().spriteName = GetBossElement(1,assistBossInfo.nCloneID0);
				UIMaidIcon512Whole.SetTexture(m_rewardBossElement.transform.FindChild("Monster1").FindChild("tex_monster").GetComponent<UITexture>(),GetBossPicture(assistBossInfo.nCloneID0));
			}

			if(0 == assistBossInfo.nCloneID1){
				UIMaidIcon512Whole.SetTexture(m_rewardBossElement.transform.FindChild("Monster2").FindChild("tex_monster").GetComponent<UITexture>(),"304_1");
			}else{
				m_rewardBossElement.transform.FindChild("Monster2").FindChild("spr_element").GetComponent<UISprite>().spriteName = GetBossElement(2,assistBossInfo.nCloneID1);
				UIMaidIcon512Whole.SetTexture(m_rewardBossElement.transform.FindChild("Monster2").FindChild("tex_monster").GetComponent<UITexture>(),GetBossPicture(assistBossInfo.nCloneID1));
			}

			if(0 == assistBossInfo.nCloneID2){
				UIMaidIcon512Whole.SetTexture(m_rewardBossElement.transform.FindChild("Monster3").FindChild("tex_monster").GetComponent<UITexture>(),"304_1");
			}else{
				m_rewardBossElement.transform.FindChild("Monster3").FindChild("spr_element").GetComponent<UISprite>().spriteName = GetBossElement(3,assistBossInfo.nCloneID2);
				UIMaidIcon512Whole.SetTexture(m_rewardBossElement.transform.FindChild("Monster3").FindChild("tex_monster").GetComponent<UITexture>(),GetBossPicture(assistBossInfo.nCloneID2));
			}

			if(0 == assistBossInfo.nCloneID3){
				UIMaidIcon512Whole.SetTexture(m_rewardBossElement.transform.FindChild("Monster4").FindChild("tex_monster").GetComponent<UITexture>(),"304_1");
			}else{
				m_rewardBossElement.transform.FindChild("Monster4").FindChild("spr_element").GetComponent<UISprite>().spriteName = GetBossElement(4,assistBossInfo.nCloneID3);
				UIMaidIcon512Whole.SetTexture(m_rewardBossElement.transform.FindChild("Monster4").FindChild("tex_monster").GetComponent<UITexture>(),GetBossPicture(assistBossInfo.nCloneID3));
			}

			m_rewardKillReward.transform.FindChild("Reward1").FindChild("lbl_killer").GetComponent<UILabel>().text = Localization.instance.Get("ASSISTB_RewardKiller");
			m_rewardKillReward.transform.FindChild("Reward1").FindChild("lbl_killName").GetComponent<UILabel>().text = m_killInfo.sName;
			m_rewardKillReward.transform.FindChild("Reward1").FindChild("lbl_killLv").GetComponent<UILabel>().text = m_killInfo.nLv+"";
			UIItemIcon96.SetTexture(m_rewardKillReward.transform.FindChild("Reward1").FindChild("tex_killReward").GetComponent<UITexture>(),m_killInfo.CachedMaid.CachedConf.pic1);
		}
	}

	/// <summary>
	/// For a friend's boss, the list is hidden straight away. A killed boss (state 2) waits for the
	/// getKiller reply before any view is shown, while any other state opens the detail view at
	/// once.
	/// </summary>
	private void ClickItemFriend(int nDBID_){
		m_currPlayerId = nDBID_;
		m_currBossId = GetBossId(m_currPlayerId);
		m_currBossLv = GetBossLv(m_currPlayerId);
		m_objListABMgr.SetActive(false);
		m_lastState = StateAB.List;

		if(IsDeadBoss()){
			OpenRewardUI();
		}else{
			m_objDetailABMgr.SetActive(true);
			m_currState = StateAB.Detail;

			InitDetailAB();
		}
	}

	/// <summary>
	/// This asks the server who killed the boss at the level below the current one. For example, a
	/// level 5 boss sends nLv 4. The reply goes to OnKillerInfoAB.
	/// </summary>
	private void OpenRewardUI(){
		var prebody = new SimpleJson.JsonObject();
		prebody.Add("nID",m_currPlayerId);
		prebody.Add("nLv",m_currBossLv-1);
		MonoSingleton<WWWConnect>.ins.Request("area.socbossHandler.getKiller",prebody,E_SignalType.OnKillerInfoAB,OnKillerInfoAB);
	}

	private void OnKillerInfoAB(SimpleJson.JsonObject data){
		// A true result from StandardErrorHandler is treated as a failure, and the menu returns to
		// the list.
		if(data.StandardErrorHandler()){
			BtnRewardBack();
			return;
		}

		// The whole reply is turned into a FriendInfo, which InitRewardAB then reads for the
		// killer block.
		m_killInfo = data.ToString().FromJSonString<FriendInfo>();

		// The reward panel opens only on a successful reply; an error goes back to the list, which
		// ClickItemFriend has already hidden for a friend's killed boss.
		m_objRewardABMgr.SetActive(true);
		m_currState = StateAB.Reward;

		InitRewardAB();
	}

	/// <summary>
	/// This runs only when the player confirms. It looks up the player's own entry by
	/// m_friendInfoMe.nDBID, not by the current selection, and sends that entry's id and current
	/// level to forceRebirth.
	/// </summary>
	private void ClickForceRelive(bool bSure_){
		if(bSure_){
			AssistBossInfo assistBossInfo = StaticConfigureExtension.Find(m_assistBossData.m_assistBossInfoList.bossInfo,x=>x.nPlayerID == m_friendInfoMe.nDBID);
			if(null != assistBossInfo){
				var prebody = new SimpleJson.JsonObject();
				prebody.Add("nID",assistBossInfo.nPlayerID);
				prebody.Add("nLv",assistBossInfo.nLv);
				MonoSingleton<WWWConnect>.ins.Request("area.socbossHandler.forceRebirth",prebody,E_SignalType.OnForceReLiveAB,OnForceReLiveAB);
			}else{
				UnityEngine.Debug.Log("AssistBossInfo......Error!!!");
			}
		}
	}

	/// <summary>
	/// After a successful rebirth, the whole boss list is requested again so the rows and the
	/// countdown match the server.
	/// </summary>
	private void OnForceReLiveAB(SimpleJson.JsonObject data){
		if(data.StandardErrorHandler()){
			return;
		}

		UnityEngine.Debug.Log("Relive Success!!!");
		var prebody = new SimpleJson.JsonObject();
		MonoSingleton<WWWConnect>.ins.Request("area.socbossHandler.getSocBossList",prebody,E_SignalType.OnListAB,RefreshListAB);
	}

	/// <summary>
	/// This replaces the list with the server reply. When there is more than one entry, the local
	/// player's entry is moved to the front, which is where RefreshList looks for the countdown
	/// row.
	/// </summary>
	private void RefreshListAB(SimpleJson.JsonObject data){
		if(data.StandardErrorHandler()){
			return;
		}

		m_assistBossData.m_assistBossInfoList = data.ToString().FromJSonString<AssistBossInfoList>();

		if(null != m_assistBossData.m_assistBossInfoList.bossInfo && Singleton<PlayerInfoManager>.ins.AssistBossData.m_assistBossInfoList.bossInfo.Length > 1){
			Singleton<PlayerInfoManager>.ins.AssistBossData.MoveLocalPlayerFirst(Singleton<PlayerInfoManager>.ins.AssistBossData.m_assistBossInfoList.bossInfo);
		}

		// A reply with no boss array rebuilds the list with no rows.
		RefreshList();
	}

	//Simple Button
	private void BtnInfo(){
		// The info panel is only shown or hidden, and no data is loaded into it.
		if(!m_objInfoMgr.activeSelf){
			m_objInfoMgr.SetActive(true);
		}
	}

	private void BtnCloseInfo(){
		if(m_objInfoMgr.activeSelf){
			m_objInfoMgr.SetActive(false);
		}
	}

	private void BtnLog(){
	}

	/// <summary>
	/// With at least 1 SP, the attack is handed to AssistBossDetail with the current selection and
	/// its list entry. With 0 SP or less, the attack-item popup opens instead.
	/// </summary>
	private void BtnAttack(){
		int pointNum = Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.SP;
		if(pointNum > 0){
			AssistBossInfo assistBossInfo = StaticConfigureExtension.Find(m_assistBossData.m_assistBossInfoList.bossInfo,x=>x.nPlayerID == m_currPlayerId);
			if(null != assistBossInfo){
				m_assistBossDetail.OnAttack(m_currPlayerId,m_currBossId,m_currBossLv,assistBossInfo);
			}else{
				UnityEngine.Debug.Log("Attack..AssistBossInfo...Error");
			}
		}else{
			InitAttackTips();
		}
		Debug.Log("BtnAttack");
	}

	private void BtnCharge(){
		InitChargeTips();
		Debug.Log("BtnCharge");
	}

	/// <summary>
	/// The amounts of every Attack-type item are added up. For example, stacks of 3 and 2 give 5,
	/// so "ok" is shown. A total of 0 shows "buy".
	/// </summary>
	private void InitAttackTips(){
		m_tipsAttackMgr.SetActive(true);

		int itemNum = 0;
		for(int i=0; i<Singleton<PlayerInfoManager>.ins.LocalPlayer.items.Length; ++i){
			if(Singleton<PlayerInfoManager>.ins.LocalPlayer.items[i].CachedConf.Type == E_ItemType.Attack){
				itemNum+=Singleton<PlayerInfoManager>.ins.LocalPlayer.items[i].amount;
			}
		}

		if(itemNum > 0){
			m_attackOk.SetActive(true);
			m_attackBuy.SetActive(false);
		}else{
			m_attackOk.SetActive(false);
			m_attackBuy.SetActive(true);
		}

		m_tipsAttackMgr.transform.FindChild("lbl_tips1").GetComponent<UILabel>().text = Localization.instance.Get("ASSISTB_AttackTips1");
		m_tipsAttackMgr.transform.FindChild("lbl_tips2").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("ASSISTB_AttackTips2"),itemNum);
		m_tipsAttackMgr.transform.FindChild("lbl_tips3").GetComponent<UILabel>().text = Localization.instance.Get("ASSISTB_AttackTips3");
	}

	/// <summary>
	/// The point option is usable only with more than 2 SP, so 3 SP shows "ok" and 2 SP shows
	/// "buy". The item option follows the total amount of Charge-type items, in the same way as
	/// InitAttackTips.
	/// </summary>
	private void InitChargeTips(){
		m_tipsChargeMgr.SetActive(true);

		m_tipsChargeMgr.transform.FindChild("lbl_tips1").GetComponent<UILabel>().text = Localization.instance.Get("ASSISTB_AttackTips1");


		int pointNum = Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.SP;
		if(pointNum > 2){
			m_chargeBuyPoint.SetActive(false);
			m_chargeOkPoint.SetActive(true);
		}else{
			m_chargeBuyPoint.SetActive(true);
			m_chargeOkPoint.SetActive(false);
		}

		m_chargePoint.transform.FindChild("lbl_pointNum").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("ASSISTB_ChargePointNum"),pointNum);
		m_chargePoint.transform.FindChild("lbl_pointAdd").GetComponent<UILabel>().text = Localization.instance.Get("ASSISTB_ChargePointAdd");
		UIItemIcon96.SetTexture(m_chargePoint.transform.FindChild("tex_icon").GetComponent<UITexture>()," ");

		int itemNum = 0;
		for(int i=0; i<Singleton<PlayerInfoManager>.ins.LocalPlayer.items.Length; ++i){
			if(Singleton<PlayerInfoManager>.ins.LocalPlayer.items[i].CachedConf.Type == E_ItemType.Charge){
				itemNum+=Singleton<PlayerInfoManager>.ins.LocalPlayer.items[i].amount;
			}
		}

		if(itemNum > 0){
			m_chargeBuyItem.SetActive(false);
			m_chargeOkItem.SetActive(true);
		}else{
			m_chargeBuyItem.SetActive(true);
			m_chargeOkItem.SetActive(false);
		}

		m_chargeItem.transform.FindChild("lbl_itemNum").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("ASSISTB_ChargeItemNum"),itemNum);
		m_chargeItem.transform.FindChild("lbl_itemAdd").GetComponent<UILabel>().text = Localization.instance.Get("ASSISTB_ChargeItemAdd");
		UIItemIcon96.SetTexture(m_chargeItem.transform.FindChild("tex_icon").GetComponent<UITexture>(),"chargeHorn");
	}

	/// <summary>
	/// This is called by the back button and by InitDetailAB when the selected boss is gone. It
	/// always rebuilds the list so the rows reflect the latest data.
	/// </summary>
	public void BtnDetailBack(){
		if(m_objDetailABMgr.activeSelf){
			m_objDetailABMgr.SetActive(false);
		}
		m_lastState = StateAB.Detail;

		if(!m_objListABMgr.activeSelf){
			m_objListABMgr.SetActive(true);
		}
		m_currState = StateAB.List;

		RefreshList();
	}

	/// <summary>
	/// This returns to the view named by m_lastState, which must be Detail or Reward, and then
	/// records Log as the last state. Any other value only logs a message and leaves the log view
	/// open.
	/// </summary>
	private void BtnLogBack(){
		if(m_lastState == StateAB.Detail){
			m_objLogABMgr.SetActive(false);
			m_objDetailABMgr.SetActive(true);
			m_lastState = StateAB.Log;
			m_currState = StateAB.Detail;
		}else if(m_lastState == StateAB.Reward){
			m_objLogABMgr.SetActive(false);
			m_objRewardABMgr.SetActive(true);
			m_lastState = StateAB.Log;
			m_currState = StateAB.Reward;
		}else{
			Debug.Log("LastState....Error!!!");
		}
	}

	/// <summary>
	/// An item attack uses the same selection as BtnAttack. The popup closes only when the selected
	/// entry still exists.
	/// </summary>
	private void BtnOk(){
		AssistBossInfo assistBossInfo = StaticConfigureExtension.Find(m_assistBossData.m_assistBossInfoList.bossInfo,x=>x.nPlayerID == m_currPlayerId);
		if(null != assistBossInfo){
			m_assistBossDetail.OnAttackItem(m_currPlayerId,m_currBossId,m_currBossLv,assistBossInfo);
			m_tipsAttackMgr.SetActive(false);
		}else{
			Debug.Log("Attack..AssistBossInfo...Error");
		}
	}
	
	private void BtnCancel(){
		m_tipsAttackMgr.SetActive(false);
	}

	/// <summary>
	/// This opens the store and closes the attack popup. It takes no action on the boss.
	/// </summary>
	private void BtnBuy(){
		Singleton<MenuStore>.ins.Show(null);
		m_tipsAttackMgr.SetActive(false);
	}

	private void BtnCancelCharge(){
		m_tipsChargeMgr.SetActive(false);
	}

	/// <summary>
	/// A charge using points, through AssistBossDetail, with the current selection.
	/// </summary>
	private void BtnOkPoint(){
		AssistBossInfo assistBossInfo = StaticConfigureExtension.Find(m_assistBossData.m_assistBossInfoList.bossInfo,x=>x.nPlayerID == m_currPlayerId);
		if(null != assistBossInfo){
			m_assistBossDetail.OnCharge(m_currPlayerId,m_currBossId,m_currBossLv,assistBossInfo);
			m_tipsChargeMgr.SetActive(false);
		}else{
			Debug.Log("Attack..AssistBossInfo...Error");
		}
	}

	private void BtnBuyPoint(){
	}

	/// <summary>
	/// A charge using an item, through AssistBossDetail, with the current selection.
	/// </summary>
	private void BtnOkItem(){
		AssistBossInfo assistBossInfo = StaticConfigureExtension.Find(m_assistBossData.m_assistBossInfoList.bossInfo,x=>x.nPlayerID == m_currPlayerId);
		if(null != assistBossInfo){
			m_assistBossDetail.OnChargeItem(m_currPlayerId,m_currBossId,m_currBossLv,assistBossInfo);
			m_tipsChargeMgr.SetActive(false);
		}else{
			Debug.Log("Attack..AssistBossInfo...Error");
		}
	}
	
	private void BtnBuyItem(){
		Singleton<MenuStore>.ins.Show(null);
		m_tipsChargeMgr.SetActive(false);
	}

	private void BtnGetOneReward(){
		// A request is skipped when no boss is selected, or when a reward was already claimed.
		// m_isGetRewarded is reset each time the reward view is filled.
		if(m_currPlayerId==0 || m_isGetRewarded){
			return;
		}

		// This sends the current level, unlike OpenRewardUI, which sends the level minus one.
		var prebody = new SimpleJson.JsonObject();
		prebody.Add("nID",m_currPlayerId);
		prebody.Add("nLv",m_currBossLv);
		MonoSingleton<WWWConnect>.ins.Request("area.socbossHandler.getAttackReward",prebody,E_SignalType.OnRewardAB,OnRewardAB);

		Debug.Log("ClickOneReward");
	}

	private void BtnGetReward(){
		Debug.Log("ClickReward");
	}

	/// <summary>
	/// After a successful claim, further reward requests from this view are blocked, and the label
	/// and a message box confirm the claim.
	/// </summary>
	private void OnRewardAB(SimpleJson.JsonObject data){
		if(data.StandardErrorHandler()){
			return;
		}
		m_isGetRewarded = true;
		m_rewardBossInfo.transform.FindChild("lbl_isReward").GetComponent<UILabel>().text = Localization.instance.Get("ASSISTB_Rewarded");
		Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("ASSISTB_GetRewardSuccess"),string.Empty,UIWidget.Pivot.Center);
	}

	/// <summary>
	/// This is also the failure path for the getKiller request. It always shows the list and
	/// rebuilds it.
	/// </summary>
	private void BtnRewardBack(){
		m_objRewardABMgr.SetActive(false);

		m_objListABMgr.SetActive(true);
		m_lastState = StateAB.Reward;
		m_currState = StateAB.List;

		RefreshList();
	}
	//Simple Button

	//msg
	private string AssistBossName(int bossId_){
		AssistBossConfigure assistBossConfigure = StaticConfigureExtension.Find(StaticConfigure.ins.assistBossConfigure,x=>x.id == bossId_);
		if(null != assistBossConfigure){
			return assistBossConfigure.name;
		}else{
			return " ";
		}
	}

	//目标是否被击杀
	private bool IsDeadBoss(){
		AssistBossInfo assistBossInfo = StaticConfigureExtension.Find(m_assistBossData.m_assistBossInfoList.bossInfo,x=>x.nPlayerID == m_currPlayerId);
		if(null != assistBossInfo && 2 == assistBossInfo.nState){
			return true;
		}
		return false;
	}

	//是否正处于自身BOSS的复活中
	private bool BossReLiveing(){
		AssistBossInfo assistBossInfo = StaticConfigureExtension.Find(m_assistBossData.m_assistBossInfoList.bossInfo,x=>x.nPlayerID == m_friendInfoMe.nDBID);
		if(null != assistBossInfo && 3 == assistBossInfo.nState){
			return true;
		}
		return false;
	}

	//是否处于自身BOSS的奖励领取时刻
	private bool BossReward(){
		AssistBossInfo assistBossInfo = StaticConfigureExtension.Find(m_assistBossData.m_assistBossInfoList.bossInfo,x=>x.nPlayerID == m_friendInfoMe.nDBID);
		if(null != assistBossInfo && 2 == assistBossInfo.nState){
			return true;
		}
		return false;
	}

	//是否处于自身BOSS的挑战时刻
	private bool BossAttack(){
		AssistBossInfo assistBossInfo = StaticConfigureExtension.Find(m_assistBossData.m_assistBossInfoList.bossInfo,x=>x.nPlayerID == m_friendInfoMe.nDBID);
		if(null != assistBossInfo){
			if(0 == assistBossInfo.nState || 1 == assistBossInfo.nState){
				return true;
			}
		}
		return false;
	}

	//获得BossConfig中的BossId
	private int GetBossId(int playerId_){
		AssistBossInfo assistBossInfo = StaticConfigureExtension.Find(m_assistBossData.m_assistBossInfoList.bossInfo,x=>x.nPlayerID == playerId_);
		if(null != assistBossInfo){
			return assistBossInfo.nBossID;
		}
		return 0;
	}

	//获得Boss等级
	private int GetBossLv(int playerId_){
		AssistBossInfo assistBossInfo = StaticConfigureExtension.Find(m_assistBossData.m_assistBossInfoList.bossInfo,x=>x.nPlayerID == playerId_);
		if(null != assistBossInfo){
			return assistBossInfo.nLv;
		}
		return 0;
	}

	/// <summary>
	/// This is the daily base count plus the VIP bonus. The VIP table is indexed by level minus
	/// one, so VIP 3 reads entry 2. VIP 0 gets only the base count.
	/// </summary>
	private int GetRecallTimeMax(){
		if(Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.vipLv > 0){
			return StaticConfigure.ins.playerAttr.sBossDailyForceReborn+StaticConfigure.ins.vipConfigures[Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.vipLv-1].SbossForceRebornplus;
		}else{
			return StaticConfigure.ins.playerAttr.sBossDailyForceReborn;
		}
	}

	/// <summary>
	/// The index picks which field to match: 0 for the boss id and 1 to 4 for the four clone slots.
	/// The first entry in the whole list with that id in that slot is used, and its
	/// CachedMaid.Nature chooses the sprite. " " is returned when there is no match or the nature
	/// is not one of the three.
	/// </summary>
	private string GetBossElement(int index_,int bossId_){
		AssistBossInfo assistBoss = null;
		if(0==index_){
			assistBoss = StaticConfigureExtension.Find(m_assistBossData.m_assistBossInfoList.bossInfo,x=>x.nBossID == bossId_);
		}else if(1==index_){
			assistBoss = StaticConfigureExtension.Find(m_assistBossData.m_assistBossInfoList.bossInfo,x=>x.nCloneID0 == bossId_);
		}else if(2==index_){
			assistBoss = StaticConfigureExtension.Find(m_assistBossData.m_assistBossInfoList.bossInfo,x=>x.nCloneID1 == bossId_);
		}else if(3==index_){
			assistBoss = StaticConfigureExtension.Find(m_assistBossData.m_assistBossInfoList.bossInfo,x=>x.nCloneID2 == bossId_);
		}else if(4==index_){
			assistBoss = StaticConfigureExtension.Find(m_assistBossData.m_assistBossInfoList.bossInfo,x=>x.nCloneID3 == bossId_);
		}

		if(null != assistBoss){
			if(E_MaidNature.Liquid == assistBoss.CachedMaid.Nature){
				return m_imgLiquid;
			}else if(E_MaidNature.Solid == assistBoss.CachedMaid.Nature){
				return m_imgSolid;
			}else if(E_MaidNature.Gas == assistBoss.CachedMaid.Nature){
				return m_imgVapour;
			}else{
				return " ";
			}
		}else{
			return " ";
		}
	}

	/// <summary>
	/// This returns the configured picture for a boss id, or " " if no config has that id.
	/// </summary>
	private string GetBossPicture(int bossId_){
		AssistBossConfigure assistBossConfigure = StaticConfigureExtension.Find(StaticConfigure.ins.assistBossConfigure,x=>x.id == bossId_);
		if(null != assistBossConfigure){
			return assistBossConfigure.picture;
		}
		return " ";
	}

	/// <summary>
	/// This returns a localization key for the k-reward of the table entry whose id equals the boss
	/// level. Items and maids use names from their configs, and the currencies use fixed keys. A
	/// missing entry, a missing item or maid, or an unknown type returns " ".
	/// </summary>
	private string KillRewardName(){
		AssistBossReward rewardTemp = StaticConfigureExtension.Find(StaticConfigure.ins.assistBossRewardConfigure,x=>x.id == m_currBossLv);
		if(null != rewardTemp){
			switch(rewardTemp.kRewardType){
			case (int)ERewardType.REWARD_PROPS:
				ItemConfigure item = StaticConfigureExtension.Find(StaticConfigure.ins.items,x=>x.ItemId == rewardTemp.kRewardId);
				if(null != item){
					return item.ItemName;
				}
				break;
			case (int)ERewardType.REWARD_MAID:
				MaidConfigure maid = StaticConfigureExtension.Find(StaticConfigure.ins.maids,x=>x.id == rewardTemp.kRewardId);
				if(null != maid){
					return maid.name;
				}
				break;
			case (int)ERewardType.REWARD_SILVER:
				return "EXPLORE_Coin";
			case (int)ERewardType.REWARD_GOLD:
				return "EXPLORE_Gold";
			case (int)ERewardType.REWARD_FP:
				return "GACHA_Friend";
			case (int)ERewardType.REWARD_GACHA:
				return "BAG_GachaTicket";
			}
		}
		return " ";
	}

	/// <summary>
	/// This uses the same mapping as KillRewardName, but returns icon names. Items use ItemIcon and
	/// maids use pic1.
	/// </summary>
	private string KillRewardIcon(){
		AssistBossReward rewardTemp = StaticConfigureExtension.Find(StaticConfigure.ins.assistBossRewardConfigure,x=>x.id == m_currBossLv);
		if(null != rewardTemp){
			switch(rewardTemp.kRewardType){
			case (int)ERewardType.REWARD_PROPS:
				ItemConfigure item = StaticConfigureExtension.Find(StaticConfigure.ins.items,x=>x.ItemId == rewardTemp.kRewardId);
				if(null != item){
					return item.ItemIcon;
				}
				break;
			case (int)ERewardType.REWARD_MAID:
				MaidConfigure maid = StaticConfigureExtension.Find(StaticConfigure.ins.maids,x=>x.id == rewardTemp.kRewardId);
				if(null != maid){
					return maid.pic1;
				}
				break;
			case (int)ERewardType.REWARD_SILVER:
				return "player_carriageCoin";
			case (int)ERewardType.REWARD_GOLD:
				return "player_goldCoin";
			case (int)ERewardType.REWARD_FP:
				return "player_friendPoint";
			case (int)ERewardType.REWARD_GACHA:
				return "player_gachaTicket";
			}
		}
		return " ";
	}

	/// <summary>
	/// This returns -1 when the level has no table entry, which the detail view shows as "X-1".
	/// </summary>
	private int KillRewardNum(){
		AssistBossReward rewardTemp = StaticConfigureExtension.Find(StaticConfigure.ins.assistBossRewardConfigure,x=>x.id == m_currBossLv);
		if(null != rewardTemp){
			return rewardTemp.kRewardNum;
		}
		return -1;
	}

	private int KillRewardNextLv(){
		// The scan starts at index level-1 and compares each reward entry with the next one. It
		// returns the level (id) of the first entry whose kReward differs, or -1 at the last level
		// or when no later entry differs. This assumes the reward table is ordered by level,
		// starting at level 1.
		for(int i=m_currBossLv-1; (i+1)<StaticConfigure.ins.assistBossRewardConfigure.Length; ++i){
			if(m_currBossLv == StaticConfigure.ins.assistBossRewardConfigure.Length){
				return -1;
			}

			if(StaticConfigure.ins.assistBossRewardConfigure[i+1].kReward!= StaticConfigure.ins.assistBossRewardConfigure[i].kReward){
				return StaticConfigure.ins.assistBossRewardConfigure[i+1].id;
			}
		}
		return -1;
	}

	private int InRewardNextLv(){
		// This uses the same scan as KillRewardNextLv but compares pReward.
		for(int i=m_currBossLv-1; (i+1)<StaticConfigure.ins.assistBossRewardConfigure.Length; ++i){
			if(m_currBossLv == StaticConfigure.ins.assistBossRewardConfigure.Length){
				return -1;
			}
			
			if(StaticConfigure.ins.assistBossRewardConfigure[i+1].pReward!= StaticConfigure.ins.assistBossRewardConfigure[i].pReward){
				return StaticConfigure.ins.assistBossRewardConfigure[i+1].id;
			}
		}
		return -1;
	}

	/// <summary>
	/// This is the p-reward version of KillRewardName and uses the same fixed keys.
	/// </summary>
	private string InRewardName(){
		AssistBossReward rewardTemp = StaticConfigureExtension.Find(StaticConfigure.ins.assistBossRewardConfigure,x=>x.id == m_currBossLv);
		if(null != rewardTemp){
			switch(rewardTemp.pRewardType){
			case (int)ERewardType.REWARD_PROPS:
				ItemConfigure item = StaticConfigureExtension.Find(StaticConfigure.ins.items,x=>x.ItemId == rewardTemp.pRewardId);
				if(null != item){
					return item.ItemName;
				}
				break;
			case (int)ERewardType.REWARD_MAID:
				MaidConfigure maid = StaticConfigureExtension.Find(StaticConfigure.ins.maids,x=>x.id == rewardTemp.pRewardId);
				if(null != maid){
					return maid.name;
				}
				break;
			case (int)ERewardType.REWARD_SILVER:
				return "EXPLORE_Coin";
			case (int)ERewardType.REWARD_GOLD:
				return "EXPLORE_Gold";
			case (int)ERewardType.REWARD_FP:
				return "GACHA_Friend";
			case (int)ERewardType.REWARD_GACHA:
				return "BAG_GachaTicket";
			}
		}
		return " ";
	}

	/// <summary>
	/// This is the p-reward version of KillRewardIcon.
	/// </summary>
	private string InRewardIcon(){
		AssistBossReward rewardTemp = StaticConfigureExtension.Find(StaticConfigure.ins.assistBossRewardConfigure,x=>x.id == m_currBossLv);
		if(null != rewardTemp){
			switch(rewardTemp.pRewardType){
			case (int)ERewardType.REWARD_PROPS:
				ItemConfigure item = StaticConfigureExtension.Find(StaticConfigure.ins.items,x=>x.ItemId == rewardTemp.pRewardId);
				if(null != item){
					return item.ItemIcon;
				}
				break;
			case (int)ERewardType.REWARD_MAID:
				MaidConfigure maid = StaticConfigureExtension.Find(StaticConfigure.ins.maids,x=>x.id == rewardTemp.pRewardId);
				if(null != maid){
					return maid.pic1;
				}
				break;
			case (int)ERewardType.REWARD_SILVER:
				return "player_carriageCoin";
			case (int)ERewardType.REWARD_GOLD:
				return "player_goldCoin";
			case (int)ERewardType.REWARD_FP:
				return "player_friendPoint";
			case (int)ERewardType.REWARD_GACHA:
				return "player_gachaTicket";
			}
		}
		return " ";
	}

	/// <summary>
	/// This returns -1 when the level has no table entry.
	/// </summary>
	private int InRewardNum(){
		AssistBossReward rewardTemp = StaticConfigureExtension.Find(StaticConfigure.ins.assistBossRewardConfigure,x=>x.id == m_currBossLv);
		if(null != rewardTemp){
			return rewardTemp.pRewardNum;
		}
		return -1;
	}

	/// <summary>
	/// This returns the whole minutes until the selected boss's rebirth, dropping any fraction, so
	/// 89.7 minutes gives 89. A time already passed gives 0, and a missing entry gives -1.
	/// </summary>
	private int GetSurplusTime(){
		AssistBossInfo assistBossInfo = StaticConfigureExtension.Find(m_assistBossData.m_assistBossInfoList.bossInfo,x=>x.nPlayerID == m_currPlayerId);
		if(null != assistBossInfo){
			int minute = (int)(assistBossInfo.nRebirthTime.CPPTime2DateTime() - ServerTime.Now).TotalMinutes;
			Debug.Log("SurplusMinute: "+minute);
			if(minute>0){
				return minute;
			}else{
				return 0;
			}
		}
		return -1;
	}
	//msg

	//system
	private void OnExit(){
		m_assistBossData.MsgReliveBossTime();
		if(null != m_onClose){
            m_onClose();
			m_onClose = null;
		}
		Unload();
	}

	private void OnResumed(){
		
	}
	//system
}
