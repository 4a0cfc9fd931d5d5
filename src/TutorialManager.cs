/*
 * Tracks whether a tutorial is running. It maps tutorial ids to the classes that implement them,
 * in four lists, and creates those behaviours on request. Each list is built lazily on first read.
 * Client-side tutorials are shown at most once per player. Finished ids are stored as JSON in
 * PlayerPrefs, tagged with the local player's id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJson;
using CodeTitans.JSon;

public class TutorialManager : Singleton<TutorialManager>
{
	private bool m_isInTutorial = false;
	public bool IsInTutorial { get { return m_isInTutorial; } }
	private string m_curTutorialName = string.Empty;

	/// <summary>
	/// Each call overwrites the name; ending with the default argument clears it.
	/// </summary>
	public void SetTutorialState(bool isInTutorial, string tutorialName = "")
	{
		m_isInTutorial = isInTutorial;
		m_curTutorialName = tutorialName;
	}

	public string CurTutorialName
	{
		get {
			return IsInTutorial ? m_curTutorialName : string.Empty;
		}
	}

	#region Tutorial Nodes
	/// <summary>
	/// Pairs a tutorial id with the behaviour class created for it.
	/// </summary>
	public class TutorialNode
	{
		public int m_id;
        public Type m_type;
	}

	/// <summary>
	/// Public, so an array assigned before first read replaces the built-in list in the matching
	/// property.
	/// </summary>
	public TutorialNode[] m_tutorialsBeforeMission;
	public TutorialNode[] m_tutorialsInMission;
	public TutorialNode[] m_tutorialsInClient;
	public TutorialNode[] m_tutorialsToRecall;
	#endregion

	#region Const Variables
	public const int MAID1 = 2006;
	public const int MAID2 = 1019;
	public const int MAID3 = 2013;
	public const int MAID4 = 3005;
	public const int MAID5 = 3016;
	public const int MAID6 = 3009;
	public const int MAID_MAT = 102;
	#endregion

	public TutorialNode[] TutorialsBeforeMission
	{
		get {
			if (m_tutorialsBeforeMission == null) {
				// Ids 5 to 8 here are the same classes as ids 5 to 8 in TutorialsToRecall.
				m_tutorialsBeforeMission = new TutorialNode[]{
					new TutorialNode(){m_id=5, m_type = typeof(BGB2_Gacha)},
					new TutorialNode(){m_id=6, m_type = typeof(BGB2_Shop)},
					new TutorialNode(){m_id=7, m_type = typeof(BGB2_Formation)},
					new TutorialNode(){m_id=8, m_type = typeof(BGB2_Carriage)},
				};
			}
			return m_tutorialsBeforeMission;
		}
	}
	
	public TutorialNode[] TutorialsInMission
	{
		get {
			if (m_tutorialsInMission == null) {
				m_tutorialsInMission = new TutorialNode[]{
					new TutorialNode(){m_id=14, m_type = typeof(BGB2_Alchemy)},
					new TutorialNode(){m_id=15, m_type = typeof(BGB2_BattleItem)},
				};
			}
			return m_tutorialsInMission;
		}
	}
	
	public TutorialNode[] TutorialsInClient
	{
		get {
			if (m_tutorialsInClient == null) {
				m_tutorialsInClient = new TutorialNode[]{
					new TutorialNode(){m_id=17, m_type = typeof(BGBC_SoulGive)},
					new TutorialNode(){m_id=18, m_type = typeof(BGBC_SoulCombine)},
					new TutorialNode(){m_id=19, m_type = typeof(BGBC_PVP)},
					new TutorialNode(){m_id=20, m_type = typeof(BGBC_Temple)},
					new TutorialNode(){m_id=21, m_type = typeof(BGBC_Activity)},
					new TutorialNode(){m_id=22, m_type = typeof(BGBC_Sweep)},
					new TutorialNode(){m_id=23, m_type = typeof(BGBC_Tower)},
					new TutorialNode(){m_id=24, m_type = typeof(BGBC_TowerQB)},
					new TutorialNode(){m_id=25, m_type = typeof(BGBC_CollectAndEnhance)},
					new TutorialNode(){m_id=1000, m_type = typeof(BGBC_LeadToGacha)},
				};
			}
			return m_tutorialsInClient;
		}
	}

	public TutorialNode[] TutorialsToRecall
	{
		get {
			if (m_tutorialsToRecall == null) {
				m_tutorialsToRecall = new TutorialNode[]{
					new TutorialNode(){m_id=1, m_type = typeof(BGB_CreateRole)},
					new TutorialNode(){m_id=2, m_type = typeof(BGB_GameTarget)},
					new TutorialNode(){m_id=3, m_type = typeof(BGB_GetNewMaids)},
					new TutorialNode(){m_id=4, m_type = typeof(BGB2_BattleAndStrengthen)},
					new TutorialNode(){m_id=5, m_type = typeof(BGB2_Gacha)},
					new TutorialNode(){m_id=6, m_type = typeof(BGB2_Shop)},
					new TutorialNode(){m_id=7, m_type = typeof(BGB2_Formation)},
					new TutorialNode(){m_id=8, m_type = typeof(BGB2_Carriage)},
				};
			}
			return m_tutorialsToRecall;
		}
	}

	#region BeforeMission
	public TutorialBeforeMission StartBeforeMission(int tutorialIndex)
	{
		// Indexes by array position, not by m_id: index 0 creates BGB2_Gacha (id 5). An index
		// outside 0 to 3 throws. The cast yields null if the created type is not a
		// TutorialBeforeMission.
		var tutor = MonoUtil.CreateBehaviour(TutorialsBeforeMission[tutorialIndex].m_type) as TutorialBeforeMission;
        return tutor;
	}
    #endregion

	#region InMission
	public TutorialInMission StartInMission(int tutorialID, Action onEnd)
	{
        // Find returns null for an id not in the list, and node.m_type then throws
        // NullReferenceException.
        var node = TutorialsInMission.Find(x => x.m_id == tutorialID);
        var tutor = MonoUtil.CreateBehaviour(node.m_type) as TutorialInMission;
		tutor.m_onEnd = onEnd;
		return tutor;
	}

	public TutorialInMission RecallInMission(int tutorialID, Action onEnd)
	{
		var tutor = StartInMission(tutorialID, onEnd);
		// Set right after creation so it is in place before the behaviour's Start picks the recall
		// coroutine.
		tutor.m_isRecall = true;
		return tutor;
	}
	#endregion

	#region Recall All-Tutorial
	public TutorialBehaviour RecallTutorial(int tutorialID, Action onEnd)
	{
        // Same lookup rule as StartInMission, over the recall list.
        var node = TutorialsToRecall.Find(x => x.m_id == tutorialID);
        var tutor = MonoUtil.CreateBehaviour(node.m_type) as TutorialBehaviour;
        tutor.m_isRecall = true;
        tutor.m_onEnd = onEnd;
		return tutor;
	}
	#endregion

	#region When player first enter game.
	/// <summary>
	/// Persisted state: the list itself is not a JSON member and is written through the tutorials
	/// array property.
	/// </summary>
	[JSonSerializable]
	private class ClientTutorialState
	{
		[JSonMember]
		public long playerID = 0;
		public List<int> tutorialsList = new List<int>();
		[JSonMember]
		public int[] tutorials
		{
			get { return tutorialsList.ToArray(); }
			set {
				tutorialsList.Clear();
				tutorialsList.AddRange(value);
			}
		}
	}

	private ClientTutorialState m_clientState;

	private ClientTutorialState ClientState
	{
		get {
			if (m_clientState == null) {
				// Loaded on the first access only and then cached. Unreadable JSON, or state saved
				// for a different player id, is discarded, and a fresh state for the local player
				// is used.
				var str = PlayerPrefs.GetString("CLIENT_TUTORIAL", string.Empty);
				if (!string.IsNullOrEmpty(str)) {
					try {
						m_clientState = str.FromJSonString<ClientTutorialState>();
					} catch {
						m_clientState = null;
					}
					if (m_clientState != null && m_clientState.playerID != Singleton<PlayerInfoManager>.ins.LocalPlayer.id) {
						m_clientState = null;
					}
				}
				if (m_clientState == null) {
					m_clientState = new ClientTutorialState(){playerID = Singleton<PlayerInfoManager>.ins.LocalPlayer.id};
				}
			}
			return m_clientState;
		}
	}

	public TutorialInClient StartInClient(int tutorialID)
	{
		// Tutorial is exists.
		if (ClientState.tutorialsList.Exists(x => x == tutorialID))
			return null;

		// Create with its class-Type
		var node = TutorialsInClient.Find(x => x.m_id == tutorialID);
		var tutor = MonoUtil.CreateBehaviour(node.m_type) as TutorialInClient;
		tutor.m_id = tutorialID;
		// On completion FinishClientTutorial records the id, which blocks later starts of the same
		// tutorial.
		tutor.m_onEndWithID = FinishClientTutorial;
		return tutor;
	}

	private void FinishClientTutorial(int tutorialID)
	{
		ClientState.tutorialsList.Add(tutorialID);
		// Rewrites the whole state under the same PlayerPrefs key on every completion.
		PlayerPrefs.SetString("CLIENT_TUTORIAL", ClientState.ToJSonString());
	}
	#endregion
}
