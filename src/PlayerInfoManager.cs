/*
 * Defines the player-side data contracts that are read and written both as JSON (CodeTitans) and
 * as protobuf, and a singleton that holds the local player and its per-feature engines.
 * ProfileInfo stores AP, BP and sweep points as a stored count plus a last-use timestamp; current
 * values and recovery times are computed from the server clock when read rather than ticked. It
 * also packs tutorial state and per-collectId forms into integers. PVPEntity turns the flat fields
 * of an opponent's lineup into battle units once and caches them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using CodeTitans.JSon;
using ProtoBuf;

/// <summary>
/// Wrapper for a list of TowerInfo; the array starts empty, so a new instance never holds null.
/// </summary>
[JSonSerializable, ProtoContract]
public class TowerInfoArray
{
	[JSonMemberAttribute(SuppressThrowWhenMissing = true), ProtoMember(1)]
	public TowerInfo[] towerInfoArray = new TowerInfo[0];
}

[JSonSerializable]
[Serializable]
[ProtoContract]
public class TowerInfo
{
	[JSonMemberAttribute(SuppressThrowWhenMissing = true), ProtoMember(1)]
	public int towerid;
	
	[JSonMemberAttribute(SuppressThrowWhenMissing = true), ProtoMember(2)]
	public int level;
	
	[JSonMemberAttribute(SuppressThrowWhenMissing = true), ProtoMember(3)]
	public int state;
	
	[JSonMemberAttribute(SuppressThrowWhenMissing = true), ProtoMember(4)]
	public int once_score;
	
	[JSonMemberAttribute(SuppressThrowWhenMissing = true), ProtoMember(5)]
	public int restart_times;
	
	[JSonMemberAttribute(SuppressThrowWhenMissing = true), ProtoMember(6)]
	public int level_record;
	
	[JSonMemberAttribute(SuppressThrowWhenMissing = true), ProtoMember(7)]
	public int state_record;
	
	[JSonMemberAttribute(SuppressThrowWhenMissing = true), ProtoMember(8)]
	public int last_day;
	
	[JSonMemberAttribute(SuppressThrowWhenMissing = true), ProtoMember(9)]
	public int remain_restart_times;
	
	[JSonMemberAttribute(SuppressThrowWhenMissing = true), ProtoMember(10)]
	public int battle_score;
	
	[JSonMemberAttribute(SuppressThrowWhenMissing = true), ProtoMember(11)]
	public int in_activity;
}


/// <summary>
/// Wrapper for a list of BoxReward; the array starts empty, so a new instance never holds null.
/// </summary>
[JSonSerializable, ProtoContract]
public class BoxRewardArray
{
	[JSonMemberAttribute(SuppressThrowWhenMissing = true), ProtoMember(1)]
	public BoxReward[] boxRewardArray = new BoxReward[0];
}

[JSonSerializable]
[Serializable]
[ProtoContract]
public class BoxReward
{
	[JSonMemberAttribute(SuppressThrowWhenMissing = true), ProtoMember(1)]
	public int type;
	
	[JSonMemberAttribute(SuppressThrowWhenMissing = true), ProtoMember(2)]
	public int id;
	
	[JSonMemberAttribute(SuppressThrowWhenMissing = true), ProtoMember(3)]
	public int count;
	
	[JSonMemberAttribute(SuppressThrowWhenMissing = true), ProtoMember(4)]
	public int mail;
}

/// <summary>
/// Process-wide holder of shared player state. The three engines and the assist boss data are
/// created once and can't be replaced, while LocalPlayer, AssistInfo and PlayerDetails stay null
/// until something assigns them.
/// </summary>
public class PlayerInfoManager : Singleton<PlayerInfoManager>
{
	private PlayerInfo m_localPlayer;
	private CMissionEngine m_missionEngine = new CMissionEngine();
	private CBranchEngine m_branchEngine = new CBranchEngine();
	private CTowerEngine m_towerEngine = new CTowerEngine();
	
	private AssistBossData m_assistBossData = new AssistBossData();
	private FriendInfo m_assistInfo;
	private PVPInfo m_pvpInfo = new PVPInfo();
	private GuardInfo m_guardInfo = new GuardInfo();
	private PlayerDetails m_playerDetails;

	public PlayerInfo LocalPlayer 
	{
		get { return m_localPlayer;}
		set { m_localPlayer = value;}
	}
	
	public CMissionEngine MissionEngine
	{
		get { return m_missionEngine;}
	}
	
	public CBranchEngine  BranchEngine
	{
		get { return m_branchEngine;}
	}
	
	public CTowerEngine TowerEngine 
	{
		get { return m_towerEngine; }
	}
	
	public AssistBossData AssistBossData
	{
		get { return m_assistBossData;}
	}
	
	public FriendInfo AssistInfo
	{
		get {return m_assistInfo;}
		set {m_assistInfo = value;}
	}
	
	public PVPInfo PVPInfo
	{
		get {return m_pvpInfo;}
		set {m_pvpInfo = value;}
	}
	
	public GuardInfo GuardInfo
	{
		get {return m_guardInfo;}
		set {m_guardInfo = value;}
	}
	
	public PlayerDetails PlayerDetails
	{
		get{return m_playerDetails;}
		set {m_playerDetails = value;}
	}
}

public class UserInfo
{
	public long id;
	public string name;
}

/// <summary>
/// Player profile as exchanged on the wire. Time fields travel as ints and are mirrored into the
/// DateTime fields below, which carry no serialization attributes and so are not sent themselves.
/// </summary>
[JSonSerializable, ProtoContract]
public class ProfileInfo 
{
	[JSonMember, ProtoMember(1)]
	public string name;

	[JSonMember, ProtoMember(2)]
	public int lv;

	[JSonMember, ProtoMember(3)]
	public int AP;

	[JSonMember, ProtoMember(4)]
	public int BP;
	
	[JSonMember, ProtoMember(5)]
	public int CP;

	[JSonMember, ProtoMember(6)]
	public int FP;
	
	[JSonMember, ProtoMember(7)]
	public int exp;
	
	[JSonMember, ProtoMember(8)]
	public int Aexp;
	
	[JSonMember, ProtoMember(9)]
	public int money;
	
	[JSonMember, ProtoMember(10)]
	public int gold;

	[JSonMember, ProtoMember(11)]
	public int gachaticket;

	/// <summary>
	/// Starts with 12 slots, the same size as tower_formation.
	/// </summary>
	[JSonMember, ProtoMember(12)]
	public long[] formation = new long[12];

	[JSonMember, ProtoMember(13)]
	public int[] itemformation;
	
	[JSonMember, ProtoMember(14)]
	public long[] alchemyformation;

	[JSonMember, ProtoMember(15)]
	public long captain;

	[JSonMember, ProtoMember(16)]
	public int missionId;

	[JSonMember, ProtoMember(17)]
	public int missionState;

	/// <summary>
	/// The wire form is an int time, converted both ways through ServerTime. Setting it is the only
	/// way a received value reaches dtUseAPTime.
	/// </summary>
	[JSonMember(SuppressThrowWhenMissing = true), ProtoMember(18)]
	public int useAPTime
	{
		get { return ServerTime.DateTime2CPPTime(dtUseAPTime); }
		set { dtUseAPTime = ServerTime.CPPTime2DateTime(value); }
	}
	
	[JSonMember(SuppressThrowWhenMissing = true), ProtoMember(19)]
	public int useBPTime
	{
		get { return ServerTime.DateTime2CPPTime(dtUseBPTime); }
		set { dtUseBPTime = ServerTime.CPPTime2DateTime(value); }
	}
	
	[JSonMember, ProtoMember(20)]
	public int career;
	
	[ProtoMember(21), JSonMember(SuppressThrowWhenMissing = true)]
	public int notify;
	
	[JSonMember, ProtoMember(22)]
	public int lastSCTime
	{
		get { return ServerTime.DateTime2CPPTime(dtLastSCTime); }
		set { dtLastSCTime = ServerTime.CPPTime2DateTime(value); }
	}
	
	[JSonMember, ProtoMember(23)]
	public int pkWin;
	
	[JSonMember, ProtoMember(24)]
	public int pkLose;
	
	[ProtoMember(25), JSonMember(SuppressThrowWhenMissing = true)]
	public int dailyFlag;

	[ProtoMember(26), JSonMember(SuppressThrowWhenMissing = true)]
	public int alchemyAssistCount;

	[ProtoMember(27), JSonMember(SuppressThrowWhenMissing = true)]
	public int sayHelloCount;

	[ProtoMember(29), JSonMember(SuppressThrowWhenMissing = true)]
	public int missionChapter;

	/// <summary>
	/// Packs two values into one int: tutorialFlag in the upper 16 bits and tutorialIndex in the
	/// lower 16. For example, flag 2 and index 5 give 0x20005 = 131077, and setting 131077 splits
	/// it back into index 5 and flag 2.
	/// </summary>
	[ProtoMember(30), JSonMember(SuppressThrowWhenMissing = true)]
	public int guideFlag
	{
		get { return tutorialFlag<<16 | tutorialIndex&0xffff; }
		set { tutorialIndex = (value&0xffff); tutorialFlag = value>>16;}
	}

	[ProtoMember(31), JSonMember(SuppressThrowWhenMissing = true)]
	public int lastMysteryGachaTime;

	[ProtoMember(32), JSonMember(SuppressThrowWhenMissing = true)]
	public uint[] collection;
	
	[ProtoMember(34), JSonMember(SuppressThrowWhenMissing = true)]
	public int sweepPoint;
	
	[ProtoMember(35), JSonMember(SuppressThrowWhenMissing = true)]
	public int lastSweepTime
	{
		get { return ServerTime.DateTime2CPPTime(dtUseSweepPointTime); }
		set { dtUseSweepPointTime = ServerTime.CPPTime2DateTime(value); }
	}
	
	[ProtoMember(36), JSonMember(SuppressThrowWhenMissing = true)]
	public int additiveMaidSlot;
	
	[ProtoMember(37), JSonMember(SuppressThrowWhenMissing = true)]
	public int monthly;

	[ProtoMember(38), JSonMember(SuppressThrowWhenMissing = true)]
	public int vip;
	
	[ProtoMember(39), JSonMember(SuppressThrowWhenMissing = true)]
	public int goldrealin;
	
	[ProtoMember(40), JSonMember(SuppressThrowWhenMissing = true)]
	public long tower_captain;
	
	[ProtoMember(41), JSonMember(SuppressThrowWhenMissing = true)]
	public long[] tower_formation = new long[12];
	
	[ProtoMember(42), JSonMember(SuppressThrowWhenMissing = true)]
	public int SP;
	
	/// <summary>
	/// Kept as a plain int, with no DateTime mirror and no recovery helpers in this class.
	/// </summary>
	[ProtoMember(43), JSonMember(SuppressThrowWhenMissing = true)]
	public int useSPTime;

	[ProtoMember(44), JSonMember(SuppressThrowWhenMissing = true)]
	public int soulCrystal;

	[ProtoMember(45), JSonMember(SuppressThrowWhenMissing = true)]
	public int dailyFinishStage;

	[ProtoMember(46), JSonMember(SuppressThrowWhenMissing = true)]
	public int dailyPVPChipTines;
	
	[ProtoMember(47), JSonMember(SuppressThrowWhenMissing = true)]
	public int dailyGachaTimes;
	
	[ProtoMember(48), JSonMember(SuppressThrowWhenMissing = true)]
	public int dailySocBossTimes;
	
	[ProtoMember(49), JSonMember(SuppressThrowWhenMissing = true)]
	public int dailyPVPLadderTimes;
	
	[ProtoMember(50), JSonMember(SuppressThrowWhenMissing = true)]
	public int achievementFlag0;
	
	[ProtoMember(51), JSonMember(SuppressThrowWhenMissing = true)]
	public int achievementFlag1;
	
	[ProtoMember(52), JSonMember(SuppressThrowWhenMissing = true)]
	public int monthlyShineFlag;

	public int tutorialIndex;
	public int tutorialFlag;
	/// <summary>
	/// Last-use timestamps that anchor recovery. TryUseAP rewrites them whenever points are spent.
	/// </summary>
	public DateTime dtUseAPTime;
	public DateTime dtUseBPTime;
	public DateTime dtLastSCTime;
	public DateTime dtUseSweepPointTime;
	
	/// <summary>
	/// Caps Aexp at the NextExp of the last alchemyExp entry, so any experience beyond the final
	/// threshold reads as that threshold.
	/// </summary>
	public int GetAexp()
	{
		return Aexp > StaticConfigure.ins.alchemyExp[StaticConfigure.ins.alchemyExp.Length - 1].NextExp ? StaticConfigure.ins.alchemyExp[StaticConfigure.ins.alchemyExp.Length - 1].NextExp : Aexp;
	}
	
	/// <summary>
	/// A negative additiveMaidSlot is ignored, so the result never drops below the configured base.
	/// </summary>
	public int MaxMaidCount
	{
		get {return StaticConfigure.ins.playerAttr.maxMaidCount + (additiveMaidSlot > 0 ? additiveMaidSlot : 0);}
	}
	
	/// <summary>
	/// Clamps vip to MaxVIPLevel, the Id of the last vipConfigures entry.
	/// </summary>
	public int vipLv
	{
		get	{ return vip > MaxVIPLevel ? MaxVIPLevel : vip; }
	}
	
	/// <summary>
	/// Indexes vipConfigures directly by vip. At or above the max level it uses MaxVIPLevel-1. For
	/// example, with a max of 15, vip 15 and vip 20 both read index 14.
	/// </summary>
	public int VipLVExp
	{
		get
		{
			int vipLevel = vip;
			if (vipLevel >= MaxVIPLevel)
			{
				vipLevel = MaxVIPLevel - 1;
			}
			return StaticConfigure.ins.vipConfigures[vipLevel].Recharge;
		}
	}
	
	public int vipExp
	{
		get { return goldrealin; }
	}

	/// <summary>
	/// monthly holds an expiry time as an int. The player counts as monthly only while that time is
	/// still ahead of ServerTime.Now.
	/// </summary>
	public bool IsMonthlyPlayer
	{
		get { return ServerTime.CPPTime2DateTime(monthly) > ServerTime.Now; }
	}
	
	/// <summary>
	/// Turns negative once the monthly expiry has passed.
	/// </summary>
	public TimeSpan MonthlyCountdown
	{
		get { return ServerTime.CPPTime2DateTime(monthly) - ServerTime.Now; }
	}

	/// <summary>
	/// Adds the points recovered since dtUseAPTime to the stored AP, capped at MaxAP. AP itself is
	/// not updated until the next spend.
	/// </summary>
	public int CurAP
	{
		get { return GetCurAP(AP, MaxAP, dtUseAPTime, StaticConfigure.ins.playerAttr.APRecovery); }
	}

	public int CurBP
	{
		get { return GetCurAP(BP, MaxBP, dtUseBPTime, StaticConfigure.ins.playerAttr.BPRecovery); }
	}
	
	/// <summary>
	/// In region CN sweep points do not recover gradually. The stored count holds for one day after
	/// the last use, then jumps back to the maximum. Other regions use the same timed recovery as
	/// AP.
	/// </summary>
	public int CurSweepPoint
	{
		get
		{
			if (StaticConfigure.APP_REAGION == "CN")
			{
				return ServerTime.Now < dtUseSweepPointTime.AddDays(1.0) ? this.sweepPoint : MaxSweepPoint;
			}
			else
			{
				return GetCurAP(sweepPoint, MaxSweepPoint, dtUseSweepPointTime, StaticConfigure.ins.playerAttr.SweepPointRecovery);
			}
		}
	}
	
	/// <summary>
	/// In CN, scans playerAPs from the last entry backward and takes apPlus from the first entry
	/// unlocked by either VIP level or player level, or 0 if none is unlocked. Elsewhere, adds
	/// AdditiveAP from the player's VIP entry, or nothing below VIP 1.
	/// </summary>
	public int MaxAP
	{
		get 
		{
			if (StaticConfigure.APP_REAGION == "CN")
			{
				int apPlus = 0;
				for (int i = StaticConfigure.ins.playerAPs.Length- 1;i >= 0;i--) {
					PlayerAPConfigure confAP = StaticConfigure.ins.playerAPs[i];					
					if (vipLv >= confAP.unlockVIPLv || lv >= confAP.unlockLv) {
						apPlus = confAP.apPlus;
						break;
					}
				}
				return StaticConfigure.ins.playerAttr.maxAP + apPlus; 
			}
			else
			{
				VIPConfigure conf = GetVIPConfigure();
				int baseMaxAP = StaticConfigure.ins.playerAttr.maxAP;
				return conf == null ? baseMaxAP : baseMaxAP + conf.AdditiveAP;
			}
		}
	}
	
	public int MaxBP
	{
		get { return StaticConfigure.ins.playerAttr.maxBP; }
	}
	
	/// <summary>
	/// Reads vipConfigures at vipLv-1, so VIP 3 uses entry 2. The entry's SweepTime is added to the
	/// base maximum.
	/// </summary>
	public int MaxSweepPoint
	{
		get
		{
			if (vipLv > 0)
			{
				return StaticConfigure.ins.vipConfigures[vipLv - 1].SweepTime + StaticConfigure.ins.playerAttr.maxSweepPoint;
			}
			return StaticConfigure.ins.playerAttr.maxSweepPoint;
		}
	}
	
	/// <summary>
	/// Returns true when AP is full. When it is not, the ref arguments receive the time of the next
	/// point and the time of full recovery. When it is full, they are left untouched.
	/// </summary>
	public bool IsAPFull(ref DateTime nextRecoverTime, ref DateTime fullRecoverTime)
	{
		return GetNextAPRecoverTime(AP, MaxAP, dtUseAPTime, StaticConfigure.ins.playerAttr.APRecovery, ref nextRecoverTime, ref fullRecoverTime) == false;
	}

	public bool IsBPFull(ref DateTime nextRecoverTime, ref DateTime fullRecoverTime)
	{
		return GetNextAPRecoverTime(BP, MaxBP, dtUseBPTime, StaticConfigure.ins.playerAttr.BPRecovery, ref nextRecoverTime, ref fullRecoverTime) == false;
	}
	
	/// <summary>
	/// In CN, the next and the full recovery times are both one day after the last use, matching
	/// the daily reset in CurSweepPoint.
	/// </summary>
	public bool IsSweepPointFull(ref DateTime nextRecoverTime, ref DateTime fullRecoverTime)
	{
		if (StaticConfigure.APP_REAGION != "CN")
		{
			return GetNextAPRecoverTime(sweepPoint, MaxSweepPoint, dtUseSweepPointTime, StaticConfigure.ins.playerAttr.SweepPointRecovery,
				ref nextRecoverTime, ref fullRecoverTime) == false;
		}
		else
		{
			if (CurSweepPoint == MaxSweepPoint)
				return true;
			nextRecoverTime = dtUseSweepPointTime.AddDays(1.0);
			fullRecoverTime = nextRecoverTime;
			return false;
		}
	}

	/// <summary>
	/// Spends from the recovered value, not the stored one, and updates both AP and its timestamp
	/// through the refs. Returns false with nothing changed if too few points are available.
	/// </summary>
	public bool UseAP(int consume)
	{
		return TryUseAP(ref AP, MaxAP, ref dtUseAPTime, StaticConfigure.ins.playerAttr.APRecovery, consume);
	}

	public bool UseBP(int consume)
	{
		return TryUseAP(ref BP, MaxBP, ref dtUseBPTime, StaticConfigure.ins.playerAttr.BPRecovery, consume);
	}
	
	public bool UseSweepPoint(int consume)
	{
		return TryUseAP(ref sweepPoint, MaxSweepPoint, ref dtUseSweepPointTime, StaticConfigure.ins.playerAttr.SweepPointRecovery, consume);
	}
	
	public int MaxVIPLevel
	{
		get { return StaticConfigure.ins.vipConfigures[StaticConfigure.ins.vipConfigures.Length - 1].Id;}
	}
	
	/// <summary>
	/// Returns null below VIP 1. Otherwise it looks the entry up by Id rather than by index.
	/// </summary>
	public VIPConfigure GetVIPConfigure()
	{
		if (vipLv < 1)
			return null;
		
		VIPConfigure[] vipConfigures = StaticConfigure.ins.vipConfigures;
		
		int clampedVIPLevel = (vipLv > MaxVIPLevel) ? MaxVIPLevel : vipLv;
		
		return vipConfigures.Find(x => x.Id == clampedVIPLevel);
	}
	
	/// <summary>
	/// alchemyformation is a flat array split into runs of POT_MAID_COUNT maids per pot. For
	/// example, with 3 per pot, index 7 belongs to pot 2. Returns -1 when the maid is not placed.
	/// </summary>
	public int GetPotIndexByMaidID (long maidID) {
		int index = alchemyformation.IndexOf(maidID);
		if (index == -1) {
			return -1;
		} else {
			return index / MainPanelController.POT_MAID_COUNT;
		}
	}
	
	/// <summary>
	/// For levels from 1 up to below ALCHEMY_LEVEL_MAX, returns the threshold of the next level. At
	/// the max level it returns its own threshold. At level 0, or above the max, it returns 0.
	/// </summary>
	public int NextAlchemyLevelExp()
	{
		int ret = 0;
		AlchemyLevelNeedExp[] alchemyLevelNeedExps = StaticConfigure.ins.alchemyExp;
		if (AlchemyLevel() >= 1 && AlchemyLevel() < Global.ALCHEMY_LEVEL_MAX)
		{
			AlchemyLevelNeedExp exp = alchemyLevelNeedExps.Find(x => x.Level == AlchemyLevel() + 1);
			ret = exp.NextExp;
		}
		else if (AlchemyLevel() == Global.ALCHEMY_LEVEL_MAX)
		{
			AlchemyLevelNeedExp exp = alchemyLevelNeedExps.Find(x => x.Level == AlchemyLevel());
			ret = exp.NextExp;
		}
		return ret;
	}
	
	/// <summary>
	/// Walks consecutive threshold pairs from DataCenter, which is a different table from the
	/// StaticConfigure one used by GetAexp. The capped experience picks the lower level when it
	/// equals or lies strictly between a pair, and the upper level when it equals the upper
	/// threshold. For example, with thresholds 0, 100 and 300 for levels 1, 2 and 3, an experience
	/// of 150 gives 2 and 300 gives 3. A value below the first threshold stays 0.
	/// </summary>
	public int AlchemyLevel()
	{
		int ret = 0;
		AlchemyLevelNeedExp[] alchemyLevelNeedExps = SingletonProvider<DataCenter>.Instance.AlchemyLevelNeedExp;
		for(int i = 0; i < alchemyLevelNeedExps.Length - 1; i++)
		{
			AlchemyLevelNeedExp needExp = alchemyLevelNeedExps[i];
			AlchemyLevelNeedExp nextNeedExp = alchemyLevelNeedExps[i + 1];
			if (GetAexp() == needExp.NextExp)
			{
				ret = needExp.Level;
				break;
			}
			else if (GetAexp() > needExp.NextExp && GetAexp() < nextNeedExp.NextExp)
			{
				ret = needExp.Level;
				break;
			}
			else if (GetAexp() == nextNeedExp.NextExp)
			{
				ret = nextNeedExp.Level;
				break;
			}	
		}
			
		return ret;
	}
	
	/// <summary>
	/// Grows collection to exactly arrayIndex+1 elements, keeping existing words. New words are
	/// zero, which reads as not collected.
	/// </summary>
	void EnsureCollectionLength(int arrayIndex)
	{
		if (collection == null) {
			collection = new uint[arrayIndex+1];
		} else if (arrayIndex >= collection.Length) { 
			uint[] tmp = new uint[arrayIndex+1];
			
			for(int i = 0;i < collection.Length; ++i)
				tmp[i] = collection[i];
			
			collection = tmp;
		}
	}
	
	// form 0-2
	public void SetCollection(MaidConfigure maidConf, int form)
	{
		// Each uint holds 16 two-bit slots. collectId is 1-based, so collectId 20 maps to id 19,
		// word 1 and bit 6. The stored value is only ever raised, never lowered by a smaller form.
		if (maidConf == null || maidConf.collectId <= 0 || form > 2)
			return;
		
		uint memForm;
		int id = maidConf.collectId -1;
		int arrayIndex = id / (32/2);
		int bitIndex = (id % (32/2)) *2;
			
		EnsureCollectionLength(arrayIndex);
		
		// The 2-bit slot stores form+1, so 0 means not collected and 1 to 3 are collected forms; a
		// higher form would not fit and is not stored.
		memForm = (collection[arrayIndex] & (0x3U<<bitIndex)) >> bitIndex;
		
		if (memForm < (form+1))
		{
			collection[arrayIndex] &= ~(0x3U << bitIndex);
			collection[arrayIndex] |= ((uint)(form+1) << bitIndex);
		}
	}
	
	// form 0-2
	public uint GetCollection(MaidConfigure maidConf)
	{
		// A missing config or a non-positive collectId reads as 3, the highest stored value, so
		// IsCollected is true for every form 0 to 2. Reading can also grow the array.
		if (maidConf == null || maidConf.collectId <= 0)
			return 3;

		int id = maidConf.collectId-1;
		int arrayIndex = id / (32/2);
		int bitIndex = (id % (32/2)) * 2;
		
		EnsureCollectionLength(arrayIndex);

		return (collection[arrayIndex] & (0x3U << bitIndex)) >> bitIndex;
	}
	
	/// <summary>
	/// The slot holds form+1, so a form counts as collected if it or any higher form was stored.
	/// For example, a stored 2 makes forms 0 and 1 true and form 2 false.
	/// </summary>
	public bool IsCollected(MaidConfigure maidConf, int form)
	{
		uint form_got = GetCollection(maidConf);
		
		return form_got > form;
	}

	#region Private Method
	
	/// <summary>
	/// Shared recovery rule. One point is gained per full recoverAPTime seconds since the last use,
	/// and a clock earlier than the last use counts as no time elapsed. For example, with AP 5, max
	/// 20, 300 s per point and 1000 s elapsed, the result is 5 + 3 = 8.
	/// </summary>
	static int GetCurAP(int curAP, int maxAP, DateTime useAPTime, int recoverAPTime)
	{
		if (curAP >= maxAP)
		{
			return maxAP;
		}
		
		double diff = (ServerTime.Now - useAPTime).TotalSeconds;
		if (diff < 0)
			diff = 0;
		
		curAP += (int)(diff / recoverAPTime);
		return (curAP > maxAP) ? maxAP : curAP;
	}

	/// <summary>
	/// Returns false when the points are already full, either stored or after recovery. Otherwise
	/// it fills both ref times and returns true.
	/// </summary>
	static bool GetNextAPRecoverTime(int curAP, int maxAP, DateTime useAPTime, int recoverAPTime, ref DateTime nextRecoverTime, ref DateTime fullRecoverTime)
	{
		if (curAP >= maxAP)
		{
			return false;
		}
		
		DateTime now = ServerTime.Now;
		double diff = (now - useAPTime).TotalSeconds;
		curAP += (int)(diff / recoverAPTime);
		if (curAP >= maxAP)
		{
			return false;
		}
		
		// The remaining part of the current period gives the next point. For example, with 1000 s
		// elapsed and 300 s per point, the next point comes 300 - 100 = 200 s from now.
		nextRecoverTime = now.AddSeconds(recoverAPTime - (diff % recoverAPTime));
		// Each remaining point after the next takes one more full period. With 8 of 20 points,
		// that is 11 × 300 s after the next point.
		fullRecoverTime = nextRecoverTime.AddSeconds(recoverAPTime * (maxAP - curAP - 1));
		return true;
	}
	
	static bool TryUseAP(ref int curAP, int maxAP, ref DateTime useAPTime, int recoverAPTime, int consume)
	{
		int recoveredAP = GetCurAP(curAP, maxAP, useAPTime, recoverAPTime);
		if (recoveredAP < consume)
		{
			return false;
		}
		
		// When already at max, no recovery was in progress, so the clock restarts from the moment
		// of spending.
		if (recoveredAP == maxAP)
		{
			useAPTime = ServerTime.Now;
		}
		else
		{
			// When below max, the timestamp moves forward only by whole periods, so progress
			// toward the next point is kept. With 1000 s elapsed at 300 s per point, useAPTime
			// becomes now - 100 s.
			DateTime now = ServerTime.Now;
			double diff = (now - useAPTime).TotalSeconds;
			double partialPeriod = diff % recoverAPTime;
			useAPTime = now.AddSeconds(-partialPeriod);
		}
		curAP = recoveredAP - consume;
		
		return true;
	}
	
	#endregion

}

[JSonSerializable]
[ProtoContract]
public class PVPEntity
{
	[JSonMemberAttribute, ProtoMember(1)]
	public long nDBID;
	/// <summary>
	/// Protobuf tags are explicit, so nLv keeping tag 24 here does not depend on where it is
	/// declared.
	/// </summary>
	[JSonMemberAttribute, ProtoMember(24)]
	public int nLv;

	[JSonMemberAttribute, ProtoMember(2)]
	public int nMaidID0;
	[JSonMemberAttribute, ProtoMember(3)]
	public int nMaidLv0;
	[JSonMemberAttribute, ProtoMember(4)]
	public int nMaidForm0;
	[JSonMemberAttribute, ProtoMember(5)]
	public int nMaidSCCount0;

	[JSonMemberAttribute, ProtoMember(6)]
	public int nMaidID1;
	[JSonMemberAttribute, ProtoMember(7)]
	public int nMaidLv1;
	[JSonMemberAttribute, ProtoMember(8)]
	public int nMaidForm1;
	[JSonMemberAttribute, ProtoMember(9)]
	public int nMaidSCCount1;

	[JSonMemberAttribute, ProtoMember(10)]
	public int nMaidID2;
	[JSonMemberAttribute, ProtoMember(11)]
	public int nMaidLv2;
	[JSonMemberAttribute, ProtoMember(12)]
	public int nMaidForm2;
	[JSonMemberAttribute, ProtoMember(13)]
	public int nMaidSCCount2;

	[JSonMemberAttribute, ProtoMember(14)]
	public int nMaidID3;
	[JSonMemberAttribute, ProtoMember(15)]
	public int nMaidLv3;
	[JSonMemberAttribute, ProtoMember(16)]
	public int nMaidForm3;
	[JSonMemberAttribute, ProtoMember(17)]
	public int nMaidSCCount3;
	
	[JSonMemberAttribute, ProtoMember(18)]
	public int nMaidNPC;
	[JSonMemberAttribute, ProtoMember(19)]
	public int nMaidNPC_succeed;
	[JSonMemberAttribute, ProtoMember(20)]
	public int nMaidNPC_failed;
	[JSonMemberAttribute, ProtoMember(21)]
	public int nMaidNPC_times;

	[JSonMemberAttribute, ProtoMember(22)]
	public int nChipID;
	
	[JSonMemberAttribute, ProtoMember(23)]
	public string sName;
	
	/// <summary>
	/// Built on first access and then reused. Later changes to the maid fields are not reflected in
	/// the cached list.
	/// </summary>
	List<BattleUnit> m_cachedBattleUnits = null;

	public List<BattleUnit> CachedBattleUnits
	{
		get
		{
			if (m_cachedBattleUnits == null)
			{
				m_cachedBattleUnits = GetBattleUnits();
			}
			return m_cachedBattleUnits;
		}
	}

	/// <summary>
	/// Maid slots 0 to 3 map to unit ids 5 to 8 and positions 1 to 4, and only slot 0 is the
	/// leader. An empty slot (id 0) is skipped without shifting the others.
	/// </summary>
	List<BattleUnit> GetBattleUnits()
	{
		List<BattleUnit> battleUnits = new List<BattleUnit>();
		if (nMaidID0 != 0)
		{
			battleUnits.Add(GetBattleUnit(5, nMaidID0, nMaidLv0, 1, 1, nMaidForm0, nMaidSCCount0, E_BattleUnitType.Leader));
		}
		if (nMaidID1 != 0)
		{
			battleUnits.Add(GetBattleUnit(6, nMaidID1, nMaidLv1, 1, 2, nMaidForm1, nMaidSCCount1, E_BattleUnitType.None));
		}
		if (nMaidID2 != 0)
		{
			battleUnits.Add(GetBattleUnit(7, nMaidID2, nMaidLv2, 1, 3, nMaidForm2, nMaidSCCount2, E_BattleUnitType.None));
		}
		if (nMaidID3 != 0)
		{
			battleUnits.Add(GetBattleUnit(8, nMaidID3, nMaidLv3, 1, 4, nMaidForm3, nMaidSCCount3, E_BattleUnitType.None));
		}
		// The NPC helper is added only while nMaidNPC is set, its times count is positive and a
		// matching config exists. It takes id 9 and position 5, flagged as both NPC and Assist.
		if (nMaidNPC != 0 && nMaidNPC_times > 0)
		{
			NPCConfigure conf = StaticConfigure.ins.battlenpcs.Find(x=>x.id == nMaidNPC);
			if (conf != null)
				battleUnits.Add(conf.GetBattleUnit(9, 1, 5, E_BattleUnitType.NPC | E_BattleUnitType.Assist));
		}
		
		return battleUnits;
	}
	
	/// <summary>
	/// Uses the same id both for building the MaidInfo and for the resulting battle unit.
	/// </summary>
	static BattleUnit GetBattleUnit(int id, int maidid, int maidlv, long playerid, int pos, int form, int SCCount, E_BattleUnitType attr)
	{
		MaidInfo maid = MaidInfo.Create(id, maidid, maidlv, form, SCCount);
		return maid.GetBattleUnit(id, playerid, pos, attr);
	}
}
