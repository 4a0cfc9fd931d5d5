/*
 * Describes a delta to the player's state, readable from protobuf or JSON. It covers profile
 * fields; maid, item and chip lists split into added, modified and deleted entries; pot states; a
 * PvP score; and carriage info. Most members carry SuppressThrowWhenMissing, so a message may
 * include only what changed. Scalars left out keep their -1 initializer and arrays stay null, so
 * consumers can tell an absent value from a real one. The ProtoMember numbers, not the field
 * order, identify each value on the protobuf wire.
 */
using UnityEngine;
using ProtoBuf;
using CodeTitans.JSon;


[JSonSerializable, ProtoContract]
public class RespPlayerChange
{
	/// <summary>
	/// uid and id lack SuppressThrowWhenMissing, so the JSON reader is not told to tolerate their
	/// absence the way it is for the other members.
	/// </summary>
	[ProtoMember(2),JSonMember]							public long			uid;
	[ProtoMember(3),JSonMember]							public long			id;
	[ProtoMember(4),JSonMember(SuppressThrowWhenMissing = true)]							public RespProfileChange	profile;
	/// <summary>
	/// Added and modified maids arrive as RespMaidChange records keyed by a long id, while
	/// deletions in maids_del carry only those long ids.
	/// </summary>
	[ProtoMember(5),JSonMember(SuppressThrowWhenMissing = true)]							public RespMaidChange[]		maids_add;
	[ProtoMember(6),JSonMember(SuppressThrowWhenMissing = true)]							public RespMaidChange[]		maids_mod;
	[ProtoMember(7),JSonMember(SuppressThrowWhenMissing = true)]							public long[]				maids_del;
	/// <summary>
	/// Items are keyed by an int configid rather than a long id, so items_del lists config ids;
	/// chips follow the same pattern.
	/// </summary>
	[ProtoMember(8),JSonMember(SuppressThrowWhenMissing = true)]							public RespItemChange[]		items_add;
	[ProtoMember(9),JSonMember(SuppressThrowWhenMissing = true)]							public RespItemChange[]		items_mod;
	[ProtoMember(10),JSonMember(SuppressThrowWhenMissing = true)]						public int[]				items_del;
	[ProtoMember(11),JSonMember(SuppressThrowWhenMissing = true)]						public RespPotChange[]		pots;
	[ProtoMember(12),JSonMember(SuppressThrowWhenMissing = true)]						public RespChipChange[]		chips_add;
	[ProtoMember(13),JSonMember(SuppressThrowWhenMissing = true)]						public RespChipChange[]		chips_mod;
	[ProtoMember(14),JSonMember(SuppressThrowWhenMissing = true)]						public int[]				chips_del;
	/// <summary>
	/// A value of -1 marks that no PvP score came with this change.
	/// </summary>
	[ProtoMember(15),JSonMember(SuppressThrowWhenMissing = true)]						public int					pvp_score		=	-1;
	/// <summary>
	/// carriage has no initializer and stays null when the message leaves it out.
	/// </summary>
	[ProtoMember(18),JSonMember(SuppressThrowWhenMissing = true)]						public CarriageInfo[]		carriage;
}

[ProtoContract, JSonSerializable]
public class RespProfileChange
{
	/// <summary>
	/// name defaults to string.Empty rather than null, so an absent name reads as empty text. The
	/// numeric scalars from lv through soulCrystal each use -1 as their not-sent marker.
	/// </summary>
	[ProtoMember(1),JSonMember(SuppressThrowWhenMissing = true)]							public			string	name		=	string.Empty;
	[ProtoMember(2),JSonMember(SuppressThrowWhenMissing = true)]							public			int		lv		=	-1;
	[ProtoMember(3),JSonMember(SuppressThrowWhenMissing = true)]							public			int		AP		=	-1;
	[ProtoMember(4),JSonMember(SuppressThrowWhenMissing = true)]							public			int		BP		=	-1;
	[ProtoMember(5),JSonMember(SuppressThrowWhenMissing = true)]							public			int		CP		=	-1;
	[ProtoMember(6),JSonMember(SuppressThrowWhenMissing = true)]							public			int		FP		=	-1;
	[ProtoMember(7),JSonMember(SuppressThrowWhenMissing = true)]							public			int		exp		=	-1;
	[ProtoMember(8),JSonMember(SuppressThrowWhenMissing = true)]							public			int		Aexp	=	-1;
	[ProtoMember(9),JSonMember(SuppressThrowWhenMissing = true)]							public			int		money	=	-1;
	[ProtoMember(10),JSonMember(SuppressThrowWhenMissing = true)]						public			int		gold	=	-1;
	[ProtoMember(11),JSonMember(SuppressThrowWhenMissing = true)]						public			int		gachaticket	=	-1;
	/// <summary>
	/// The formation arrays have no initializer and stay null when the message leaves them out.
	/// </summary>
	[ProtoMember(12),JSonMember(SuppressThrowWhenMissing = true)]						public			long[]	formation;
	[ProtoMember(13),JSonMember(SuppressThrowWhenMissing = true)]						public			int[]	itemformation;	
	[ProtoMember(14),JSonMember(SuppressThrowWhenMissing = true)]						public			long[]	alchemyformation;	
	/// <summary>
	/// captain is a long, unlike most profile scalars, and also defaults to -1.
	/// </summary>
	[ProtoMember(15),JSonMember(SuppressThrowWhenMissing = true)]						public			long	captain				=	-1;
	[ProtoMember(16),JSonMember(SuppressThrowWhenMissing = true)]						public			int		missionId			=	-1;
	[ProtoMember(17),JSonMember(SuppressThrowWhenMissing = true)]						public			int		missionState		=	-1;
	[ProtoMember(18),JSonMember(SuppressThrowWhenMissing = true)]						public			int		useAPTime			=	-1;
	[ProtoMember(19),JSonMember(SuppressThrowWhenMissing = true)]						public			int		useBPTime			=	-1;
	[ProtoMember(20),JSonMember(SuppressThrowWhenMissing = true)]						public			int		career				=	-1;
	[ProtoMember(21),JSonMember(SuppressThrowWhenMissing = true)]						public			int		notify				=	-1;
	[ProtoMember(22),JSonMember(SuppressThrowWhenMissing = true)]						public			int		lastSCTime			=	-1;
	[ProtoMember(23),JSonMember(SuppressThrowWhenMissing = true)]						public			int		pkWin				=	-1;
	[ProtoMember(24),JSonMember(SuppressThrowWhenMissing = true)]						public			int		pkLose				=	-1;
	[ProtoMember(25),JSonMember(SuppressThrowWhenMissing = true)]						public			int		dailyFlag			= 	-1;
	[ProtoMember(26),JSonMember(SuppressThrowWhenMissing = true)]						public			int		alchemyAssistCount	= 	-1;
	[ProtoMember(27),JSonMember(SuppressThrowWhenMissing = true)]						public			int		sayHelloCount		= 	-1;
	
	[ProtoMember(29),JSonMember(SuppressThrowWhenMissing = true)]						public			int		missionChapter		= 	-1;
	[ProtoMember(30),JSonMember(SuppressThrowWhenMissing = true)]						public			int		guideFlag			= 	-1;
	[ProtoMember(31),JSonMember(SuppressThrowWhenMissing = true)]						public			int		lastMysteryGachaTime= 	-1;
	/// <summary>
	/// collection is set to null explicitly, which matches the default of the other arrays.
	/// </summary>
	[ProtoMember(32),JSonMember(SuppressThrowWhenMissing = true)]						public			uint[]	collection			= 	null;
	[ProtoMember(34),JSonMember(SuppressThrowWhenMissing = true)]						public			int		sweepPoint			= 	-1;
	[ProtoMember(35),JSonMember(SuppressThrowWhenMissing = true)]						public			int		lastSweepTime		= 	-1;
	[ProtoMember(36),JSonMember(SuppressThrowWhenMissing = true)]						public			int		additiveMaidSlot		= 	-1;
	[ProtoMember(37),JSonMember(SuppressThrowWhenMissing = true)]						public			int		monthly		= 	-1;
	[ProtoMember(38),JSonMember(SuppressThrowWhenMissing = true)]						public			int		vip		= 	-1;
	[ProtoMember(39),JSonMember(SuppressThrowWhenMissing = true)]						public			int		goldrealin		= 	-1;
	[ProtoMember(40),JSonMember(SuppressThrowWhenMissing = true)]						public			long	tower_captain	=	-1;
	[ProtoMember(41),JSonMember(SuppressThrowWhenMissing = true)]						public			long[]	tower_formation;
	[ProtoMember(42),JSonMember(SuppressThrowWhenMissing = true)]						public			int		SP		=	-1;
	[ProtoMember(43),JSonMember(SuppressThrowWhenMissing = true)]						public			int		useSPTime			=	-1;
	[ProtoMember(44),JSonMember(SuppressThrowWhenMissing = true)]						public			int		soulCrystal		= 	-1;
	/// <summary>
	/// Members from dailyFinishStage onward have no initializer, so they default to 0. Unlike the
	/// -1 fields above, an omitted value here cannot be told apart from a sent 0.
	/// </summary>
	[ProtoMember(45),JSonMember(SuppressThrowWhenMissing = true)]						public			int		dailyFinishStage;
	[ProtoMember(46),JSonMember(SuppressThrowWhenMissing = true)]						public			int		dailyPVPChipTines;
	[ProtoMember(47),JSonMember(SuppressThrowWhenMissing = true)]						public			int		dailyGachaTimes;
	[ProtoMember(48),JSonMember(SuppressThrowWhenMissing = true)]						public			int		dailySocBossTimes;
	[ProtoMember(49),JSonMember(SuppressThrowWhenMissing = true)]						public			int		dailyPVPLadderTimes;
	[ProtoMember(50),JSonMember(SuppressThrowWhenMissing = true)]						public			int		achievementFlag0;
	[ProtoMember(51),JSonMember(SuppressThrowWhenMissing = true)]						public			int		achievementFlag1;
	[ProtoMember(52),JSonMember(SuppressThrowWhenMissing = true)]						public			int		monthlyShineFlag;
}

[ProtoContract, JSonSerializable]
public class RespMaidChange
{
	/// <summary>
	/// id is the maid's long key and the only member without SuppressThrowWhenMissing. Every other
	/// field keeps -1 when the change leaves it out.
	/// </summary>
	[ProtoMember(1),JSonMember]	public		long		id;
	[ProtoMember(2),JSonMember(SuppressThrowWhenMissing = true)]	public		int			configid	=	-1;
	[ProtoMember(3),JSonMember(SuppressThrowWhenMissing = true)]	public		int			lv			=	-1;
	[ProtoMember(4),JSonMember(SuppressThrowWhenMissing = true)]	public		int			form		=	-1;
	[ProtoMember(5),JSonMember(SuppressThrowWhenMissing = true)]	public		int			SGCount		=	-1;
	[ProtoMember(6),JSonMember(SuppressThrowWhenMissing = true)]	public		int			exp			=	-1;
	[ProtoMember(7),JSonMember(SuppressThrowWhenMissing = true)]	public		int			SCCount		=	-1;
	[ProtoMember(8),JSonMember(SuppressThrowWhenMissing = true)]	public		int			towerDead	=	-1;
	[ProtoMember(9),JSonMember(SuppressThrowWhenMissing = true)]	public		int			ATKEnhanced	=	-1;
	[ProtoMember(10),JSonMember(SuppressThrowWhenMissing = true)]	public		int			DEFEnhanced	=	-1;
	[ProtoMember(11),JSonMember(SuppressThrowWhenMissing = true)]	public		int			HPEnhanced	=	-1;
	[ProtoMember(12),JSonMember(SuppressThrowWhenMissing = true)]	public		int			ALCEnhanced	=	-1;

}

[JSonSerializable, ProtoContract]
public class RespItemChange
{
	/// <summary>
	/// configid identifies the item and is not marked SuppressThrowWhenMissing; amount keeps -1
	/// when not sent.
	/// </summary>
	[ProtoMember(1),JSonMember]						public		int		configid;
	[ProtoMember(2),JSonMember(SuppressThrowWhenMissing = true)]	public		int		amount		=	-1;
}

[JSonSerializable, ProtoContract]
public class RespChipChange
{
	/// <summary>
	/// This has the same shape as RespItemChange: it is keyed by configid, and amount stays -1 when
	/// not sent.
	/// </summary>
	[ProtoMember(1),JSonMember]						public		int		configid;
	[ProtoMember(2),JSonMember(SuppressThrowWhenMissing = true)]	public		int		amount		=	-1;
}

[JSonSerializable, ProtoContract]
public class RespPotChange
{
	/// <summary>
	/// id selects the pot; potState, currentFormulation and endTime each keep -1 unless the change
	/// supplies them.
	/// </summary>
	[ProtoMember(1),JSonMember]						public		int		id;
	[ProtoMember(2),JSonMember(SuppressThrowWhenMissing = true)]	public		int		potState  			= -1;
	[ProtoMember(3),JSonMember(SuppressThrowWhenMissing = true)]	public		int		currentFormulation 	= -1;
	[ProtoMember(4),JSonMember(SuppressThrowWhenMissing = true)]	public		int		endTime 			= -1;
}
