/*
 * Keeps the assist boss list fetched from the server and the local player's boss relive time. Both
 * request methods call the same list endpoint. MsgAssistBossList opens the assist boss menu on
 * reply, while MsgReliveBossTime only records the local player's nRebirthTime. Each successful
 * reply replaces m_assistBossInfoList and moves the local player's entry to index 0.
 */
using ProtoBuf;
using CodeTitans.JSon;
using SimpleJson;
using UnityEngine;

public class AssistBossData
{
	private int m_reliveBossTime;
	private bool m_isReqResponse;

	public AssistBossInfoList m_assistBossInfoList;

	public int ReliveBossTime
	{
		get { return m_reliveBossTime; }
		set { m_reliveBossTime = value;}
	}

	/// <summary>
	/// Set to false when MsgReliveBossTime sends, and set to true only by a reply containing the
	/// local player's entry. An error reply or a list without that entry leaves it false.
	/// </summary>
	public bool IsReqResponse
	{
		get { return m_isReqResponse; }
        }

	public void MsgAssistBossList()
	{
		JsonObject json = new JsonObject();

		MonoSingleton<WWWConnect>.ins.Request("area.socbossHandler.getSocBossList", json, E_SignalType.OnListAB, OnListAB);
	}

	void OnListAB(JsonObject data)
	{
		if (data.StandardErrorHandler())
		{
			return;
		}
		m_assistBossInfoList = SerializerExtension.FromJSonString<AssistBossInfoList>(data.ToString());
        
		// A reply without a boss array leaves the menu unopened.
		if (m_assistBossInfoList.bossInfo != null)
		{
			if (m_assistBossInfoList.bossInfo.Length > 1)
            {
				MoveLocalPlayerFirst(m_assistBossInfoList.bossInfo);
            }
			
			Singleton<MenuAssistBoss>.ins.OpenAssistBoss();
		}
	}

	public void MsgReliveBossTime()
	{
		m_isReqResponse = false;
		JsonObject json = new JsonObject();

		MonoSingleton<WWWConnect>.ins.Request("area.socbossHandler.getSocBossList", json, E_SignalType.OnListAB, OnBossInfo);
	}

	void OnBossInfo(JsonObject data)
	{
		if (data.StandardErrorHandler())
		{
			return;
		}
		m_assistBossInfoList = SerializerExtension.FromJSonString<AssistBossInfoList>(data.ToString());
        
	    if (m_assistBossInfoList.bossInfo != null)
	    {
	        if (m_assistBossInfoList.bossInfo.Length > 1)
	        {
	            MoveLocalPlayerFirst(m_assistBossInfoList.bossInfo);
	        }
	        var myData = StaticConfigureExtension.Find<AssistBossInfo>(m_assistBossInfoList.bossInfo,
	            x => x.nPlayerID == Singleton<PlayerInfoManager>.ins.LocalPlayer.id);
	        if (myData != null)
	        {
	            m_isReqResponse = true;
	            m_reliveBossTime = myData.nRebirthTime;
	        }
	    }
	}

	/// <summary>
	/// Swaps the first entry whose nPlayerID is the local player's with index 0; for example, [A,
	/// B, L, C] becomes [L, B, A, C]. Index 0 is read first, so the array must not be empty;
	/// callers pass only arrays of two or more.
	/// </summary>
	public void MoveLocalPlayerFirst(AssistBossInfo[] info_)
	{
		if (info_[0].nPlayerID != Singleton<PlayerInfoManager>.ins.LocalPlayer.id)
		{
			AssistBossInfo tempData = info_[0];
			for (int i = 0; i < info_.Length; ++i)
			{
				if (info_[i].nPlayerID == Singleton<PlayerInfoManager>.ins.LocalPlayer.id)
				{
					info_[0] = info_[i];
					info_[i] = tempData;
					break;
				}
			}
		}
	}
}
