/*
 * Sends the four kinds of assist boss attack and, once the server accepts one, starts the boss
 * battle with the values saved at request time. When the battle handler fires, the boss list is
 * fetched again into the shared AssistBossData on PlayerInfoManager. That list is reordered with
 * the local player first, and the assist boss menu then leaves its detail view.
 */
using SimpleJson;
using CodeTitans.JSon;
using UnityEngine;

public class AssistBossDetail
{
	// 0:Attack, 1:Attack+OnceItem, 2:Charge, 3:Charge+OnceItem
	private int m_playerId;
	/// <summary>
	/// Saved by each attack method for OnAttackAB; only playerId_ and bossLv_ are sent, while the
	/// boss ID and info stay local. A second attack call before the first reply overwrites them, so
	/// the battle uses the latest call's values.
	/// </summary>
	private int m_bossId;
	private int m_bossLv;
	private AssistBossInfo m_assistBossInfo;

	public void Init()
	{
		
	}

	public void OnAttack(int playerId_, int bossId_, int bossLv_, AssistBossInfo bossInfo_)
	{
		m_playerId = playerId_;
		m_bossId = bossId_;
		m_bossLv = bossLv_;
		m_assistBossInfo = bossInfo_;

		JsonObject json = new JsonObject();
		json.Add("nType", 0);
		json.Add("nBossFrom", playerId_);
		json.Add("nBossLv", bossLv_);
		MonoSingleton<WWWConnect>.ins.Request("area.socbossHandler.attack", json, E_SignalType.OnAttackAB, OnAttackAB);
		Debug.Log("OnAttack");
	}

	/// <summary>
	/// Like OnAttack but sends nType 1. OnCharge and OnChargeItem differ only by sending 2 and 3,
	/// and all four share the OnAttackAB callback.
	/// </summary>
	public void OnAttackItem(int playerId_, int bossId_, int bossLv_, AssistBossInfo bossInfo_)
	{
		m_playerId = playerId_;
		m_bossId = bossId_;
		m_bossLv = bossLv_;
		m_assistBossInfo = bossInfo_;

		JsonObject json = new JsonObject();
		json.Add("nType", 1);
		json.Add("nBossFrom", playerId_);
		json.Add("nBossLv", bossLv_);
		MonoSingleton<WWWConnect>.ins.Request("area.socbossHandler.attack", json, E_SignalType.OnAttackAB, OnAttackAB);
		Debug.Log("OnAttack");
	}

	public void OnCharge(int playerId_, int bossId_, int bossLv_, AssistBossInfo bossInfo_)
	{
		m_playerId = playerId_;
		m_bossId = bossId_;
		m_bossLv = bossLv_;
		m_assistBossInfo = bossInfo_;

		JsonObject json = new JsonObject();
		json.Add("nType", 2);
		json.Add("nBossFrom", playerId_);
		json.Add("nBossLv", bossLv_);
		MonoSingleton<WWWConnect>.ins.Request("area.socbossHandler.attack", json, E_SignalType.OnAttackAB, OnAttackAB);
		Debug.Log("OnCharge");
	}

	public void OnChargeItem(int playerId_, int bossId_, int bossLv_, AssistBossInfo bossInfo_)
	{
		m_playerId = playerId_;
		m_bossId = bossId_;
		m_bossLv = bossLv_;
		m_assistBossInfo = bossInfo_;

		JsonObject json = new JsonObject();
		json.Add("nType", 3);
		json.Add("nBossFrom", playerId_);
		json.Add("nBossLv", bossLv_);
		MonoSingleton<WWWConnect>.ins.Request("area.socbossHandler.attack", json, E_SignalType.OnAttackAB, OnAttackAB);
		Debug.Log("OnCharge");
	}

	/// <summary>
	/// An error reply starts no battle. Otherwise StaticFinishBattleHandler is passed to the battle
	/// as its finish handler.
	/// </summary>
	void OnAttackAB(JsonObject data)
	{
		if (data.StandardErrorHandler())
		{
			return;
		}
		BattleProxy.StartBossBattle(m_playerId, m_bossId, m_bossLv, m_assistBossInfo, StaticFinishBattleHandler);
		Debug.Log("Attack Success!!!");
	}

	/// <summary>
	/// The battle log is not read; the handler only triggers the list refresh.
	/// </summary>
	void StaticFinishBattleHandler(BattleLog battleLog)
	{
		MsgReqBossInfo();
		Debug.Log("AssistBossData....StaticFinishBattleHandler");
	}

	private void MsgReqBossInfo()
	{
		JsonObject json = new JsonObject();

		MonoSingleton<WWWConnect>.ins.Request("area.socbossHandler.getSocBossList", json, E_SignalType.OnListAB, OnBossInfo);
	}


	void OnBossInfo(JsonObject data)
	{
		if (data.StandardErrorHandler())
		{
			return;
		}
		Singleton<PlayerInfoManager>.ins.AssistBossData.m_assistBossInfoList = SerializerExtension.FromJSonString<AssistBossInfoList>(data.ToString());
		// A reply with no boss array leaves bossInfo null; the list then shows no rows.
		if (Singleton<PlayerInfoManager>.ins.AssistBossData.m_assistBossInfoList.bossInfo != null && Singleton<PlayerInfoManager>.ins.AssistBossData.m_assistBossInfoList.bossInfo.Length > 1)
		{
			Singleton<PlayerInfoManager>.ins.AssistBossData.MoveLocalPlayerFirst(Singleton<PlayerInfoManager>.ins.AssistBossData.m_assistBossInfoList.bossInfo);
		}
		// m_menuCtrl is assigned in MenuAssistBoss.OpenAssistBoss, so the menu must have been
		// opened before this reply arrives.
		Singleton<MenuAssistBoss>.ins.m_menuCtrl.BtnDetailBack();
    }
}
