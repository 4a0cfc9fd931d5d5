/*
 * Pools the NPC controllers shown in plot conversations, under one plot transform, through a
 * singleton created on first use. Init must run first: it stores the parent transform, loads the
 * GuideNPC prefab, reads the configured NPC table, fills four x slots and creates the pool and
 * display lists. GetNPCFromPool reuses a pooled controller with a matching id and moves it, or
 * builds a new Guide-type NPC from config; the string helper splits "_"-joined ids and calls it
 * once per id. The display and talking lists hold entries from the pool: QuitDisplayNPC drops the
 * NPCs missing from a conversation, ChangeDisplayNPCState idles the non-speakers and records the
 * speakers, and ChangeTalkingNPCZValue spreads the speakers along z. ClearPool destroys every
 * pooled object.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPCFactory
{
	/// <summary>
	/// Created by the first Instance() call; the pool lists stay null until Init runs.
	/// </summary>
	private static NPCFactory mInstance;
	
	private Transform mPlotControllerTrans;
	
	/// <summary>
	/// Prefab loaded in Init and cloned by CreatGuideNPC for each new guide NPC.
	/// </summary>
	private Object mGuideNPCController;
	//talk npc name, resource name, is maide
	private NPCInfoConf[] mNPCs;
	//all NPC
	private List<NPCController> mAllNPC;
	//display npc only include npc in the current scenario
	private List<NPCController> mAllDisplayNPC;
	//differnt from mAllDisplay,npc who is talking
	private List<NPCController> mTalkingNPCs;
	//position
	private List<int> mNPCPositions = new List<int>(4);
	
	public NPCFactory(){}
	
	public static NPCFactory Instance()
	{
		if(mInstance == null)
		{
			mInstance = new NPCFactory();
		}
		
		return mInstance;
	}
	
	public NPCInfoConf[] NPCs
	{
		get{return mNPCs;}
	}
	
	public List<NPCController> AllDisplayNPC
	{
		get{return mAllDisplayNPC;}
	}
	
	public List<NPCController> TalkingNPCs
	{
		get{return mTalkingNPCs;}
	}
	
	public List<int> NPCPositions
	{
		get{return mNPCPositions;}
	}
	
	public void Init(Transform trans)
	{
		mPlotControllerTrans = trans;
		mGuideNPCController = Resources.Load("Prefabs/GuideNPC");
		mNPCs = StaticConfigure.ins.npcs;
		
		InitiateNPCPositions();
		
		mAllDisplayNPC = new List<NPCController>();
		mAllNPC = new List<NPCController>();
	}
	
	//create single NPC GameObject
	private GuideNPCController CreatGuideNPC(
		NPCInfoConf npc_info,
		float position_x,
		int toward,
		int dialogue_frame_toward,
		int name_flag)
	{
		GuideNPC npc = new GuideNPC();
		npc.nId = npc_info.NPCId;
		npc.Photo = npc_info.PhotoName;
		
		// Only 1 shows the configured name; any other value hides it as "???".
		if(name_flag == 1)
		{
			npc.Name = npc_info.Name;
		}
		else
		{
			npc.Name = "???";
		}
		
		npc.toward = toward;
		npc.mDialogueFrameToward = dialogue_frame_toward;
		
		// An IsMaid value other than 0 or 1 sets neither branch, so mIsMaid keeps GuideNPC's own
		// default.
		if(npc_info.IsMaid == 1)
		{
			npc.mIsMaid = true;
		}
		else if(npc_info.IsMaid == 0)
		{
			npc.mIsMaid = false;
		}
		
		GameObject guide_npc_go = Object.Instantiate(mGuideNPCController) as GameObject;
		GuideNPCController gnc = guide_npc_go.GetComponent<GuideNPCController>();
		Transform npc_trans = guide_npc_go.transform;
		// Parenting comes before the local values, so the x slot is relative to the plot
		// controller and y and z start at 0.
		npc_trans.parent = mPlotControllerTrans;
		npc_trans.localPosition = new Vector3(position_x,0,0);
		npc_trans.localRotation = Quaternion.identity;
		npc_trans.localScale = Vector3.one;
		
		gnc.InitWithGuideNPC(npc);
		
		return gnc;
	}
	
	/// <summary>
	/// Returns the pooled controller for npc_id, or a new one if the config has that id with Guide
	/// type; any other case returns null. pos_index is 1-based.
	/// </summary>
	public NPCController GetNPCFromPool(
		int npc_id,
		int pos_index,
		int toward,
		int dialogue_frame_toward,
		int name_flag)
	{
		Debug.Log("get npc from pool, id is "+npc_id);
		NPCController npc = null;
		for(int i = 0; i < mAllNPC.Count; i++)
		{
			NPCController nc = mAllNPC[i];
			if(nc.NId == npc_id)
			{
				npc = nc;
				// Slot 2 reads mNPCPositions[1] = -96. z is reset to 0, which undoes any offset
				// from ChangeTalkingNPCZValue.
				npc.transform.localPosition = new Vector3(mNPCPositions[pos_index-1],0,0);
				npc.ChangeToward(toward);
				// 1 maps to true and 2 to false; any other value leaves the pooled NPC's direction
				// unchanged.
				if(dialogue_frame_toward == 1)
				{
					npc.ChangeContentDirection(true);
				}
				else if(dialogue_frame_toward == 2)
				{
					npc.ChangeContentDirection(false);
				}
				break;
			}
		}
		
		if(npc == null)
		{
			NPCInfoConf npc_conf = GetNPCInfo(npc_id);
			
			switch(npc_conf.NPCType)
			{
				//old one
				case (int)NPCType.Guide:
				Debug.Log("CALL >>> CreatGuideNPC");
				npc = CreatGuideNPC(npc_conf,mNPCPositions[pos_index-1],toward,dialogue_frame_toward,name_flag);
				// Pooled so the next request for this id reuses it; it is not put in the display
				// list, which AddToDisplayNPC handles.
				mAllNPC.Add(npc);
				break;
			}
		}	
		
		return npc;
	}
	
	//called when npc is created OR display in conversation with length is only 1
	//don't add to it when the length of conversation is greater than 1,which means the npc is added before
	public void AddToDisplayNPC(NPCController npc_controller)
	{
		// Compares by reference, so adding the same controller twice keeps one entry.
		for(int i = 0; i < mAllDisplayNPC.Count; i++)
		{
			NPCController nc = mAllDisplayNPC[i];
			if(nc == npc_controller)
			{
				return;
			}
			
		}
		mAllDisplayNPC.Add(npc_controller);
	}
	
	/// <summary>
	/// Linear scan returning the first entry with this id, or null if none matches.
	/// </summary>
	private NPCInfoConf GetNPCInfo(int npc_id)
	{
		NPCInfoConf npc = null;
		for(int i = 0; i < mNPCs.Length; i++)
		{
			NPCInfoConf info = mNPCs[i];
			if(npc_id == info.NPCId)
			{
				npc = info;
				break;
			}
		}
		
		return npc;
	}
	
	public void QuitDisplayNPC(int[] participate_NPC)
	{
		List<NPCController> list = new List<NPCController>();
		
		// Quitters are collected first and removed afterwards, because removing inside this index
		// loop would skip entries. Display ids 3, 5, 7 with participants {5} mark 3 and 7 as
		// quitting.
		for(int i = 0; i < mAllDisplayNPC.Count; i++)
		{
			bool quitting = true;
			NPCController npc = mAllDisplayNPC[i];
			for(int j = 0; j < participate_NPC.Length; j++)
			{
				int pid = participate_NPC[j];
				if(npc.NId == pid)
				{
					quitting = false;
					break;
				}
			}
			
			if(quitting == true)
			{
				list.Add(npc);
			}
		}
		
		for(int i = 0; i < list.Count; i++)
		{
			NPCController npc = list[i];
			// The GameObject is not destroyed here; once it leaves mAllNPC, ClearPool no longer
			// reaches it and a later request for the id builds a new one.
			npc.AppearOrQuit(true);
			
			mAllDisplayNPC.Remove(npc);
			mAllNPC.Remove(npc);
		}
	}
	
	public void ChangeDisplayNPCState(int[] npcs_id)
	{
		if(mTalkingNPCs == null)
		{
			mTalkingNPCs = new List<NPCController>();
		}
		
		// Cleared each call, so the list holds only this call's speakers, in display order.
		mTalkingNPCs.Clear();
		
		for(int i = 0; i < mAllDisplayNPC.Count; i++)
		{
			bool not_talking = true;
			NPCController npc = mAllDisplayNPC[i];
			for(int j = 0; j < npcs_id.Length; j++)
			{
				int id = npcs_id[j];
				if(npc.NId == id)
				{
					not_talking = false;
					break;
				}
			}
			
			if(not_talking)
			{
				// Only non-speakers change state here; speakers are only recorded.
				npc.ChangeState(NPCState.Idle);
			}
			else
			{
				mTalkingNPCs.Add(npc);
			}
		}
	}
	
	public void ChangeTalkingNPCZValue()
	{
		if(mTalkingNPCs == null)
		{
			Debug.LogError("no talking npcs");
		}
		
		// The first speaker gets z = -1, the second -3 and the third -5.
		int z = -1;
		for(int i = 0; i < mTalkingNPCs.Count; i++)
		{
			NPCController npc = mTalkingNPCs[i];
			Vector3 localPos = npc.gameObject.transform.localPosition;
			localPos.z = z;
			npc.gameObject.transform.localPosition = localPos;
			z = z -2;
		}
	}
	
	public NPCController[] GetNPCSControllerAccNPCSIdString(
		string npcs_id_str,
		int[] pos_index,
		int[] towards,
		int[] dialogue_frame_towards,
		int[] name_flags)
	{
		string[] npcs_id_str_array = npcs_id_str.Split('_');
		int count = npcs_id_str_array.Length;
		// Both checks only log; the loop still runs count times and reads every array at each
		// index i.
		if(count > 3)
		{
			Debug.LogError("content count greater than 3");
		}
		
		if(count != pos_index.Length)
		{
			Debug.LogError("npc's count isn't equal to pos's count");
		}
		
		NPCController[] npcs = new NPCController[count];
		int[] npcs_id = PublicFunction.TranslateStringS(npcs_id_str_array);
		for(int i = 0; i < count; i++)
		{
			int npc_id = npcs_id[i];
			int pos = pos_index[i];
			int toward = towards[i];
			int dialogue_frame_toward = dialogue_frame_towards[i];
			int name_flag = name_flags[i];
			
			NPCController npc = GetNPCFromPool(npc_id,pos,toward,dialogue_frame_toward,name_flag);
			
			npcs[i] = npc;
		}
		
		return npcs;
	}
	
	public int[] GetNPCSIdAccNPCSIdString(string npcs_id_str)
	{
		string[] npcs_id_str_array = npcs_id_str.Split('_');
		int count = npcs_id_str_array.Length;
		if(count > 3)
		{
			Debug.LogError("content count greater than 3");
		}
		
		int[] npcs_id = PublicFunction.TranslateStringS(npcs_id_str_array);
		
		return npcs_id;
	}
	
	/// <summary>
	/// Same scan as GetNPCInfo, exposed publicly.
	/// </summary>
	public NPCInfoConf GetNPCInfoAccId(int npc_id)
	{
		NPCInfoConf npc = null;
		
		for(int i = 0; i < mNPCs.Length; i++)
		{
			NPCInfoConf info = mNPCs[i];
			if(info.NPCId == npc_id)
			{
				npc = info;
				break;
			}
		}
		
		return npc;
	}
	
	public void ClearPool()
	{
		for(int i = 0; i < mAllNPC.Count; i++)
		{
			NPCController npc = mAllNPC[i];
			// The display list holds pooled entries, so it is cleared too; mTalkingNPCs is left as
			// it is.
			Object.Destroy(npc.gameObject);
		}
		
		mAllNPC.Clear();
		mAllDisplayNPC.Clear();
	}
	
	/// <summary>
	/// Appends four slots 192 apart, from -288 to 288; slot indexes 1 to 4 read entries 0 to 3.
	/// </summary>
	public void InitiateNPCPositions()
	{
		mNPCPositions.Add(-288);
		mNPCPositions.Add(-96);
		mNPCPositions.Add(96);
		mNPCPositions.Add(288);
	}
}
