/*
 * Flat data record for one stage: 83 public fields, each tagged with a column name, a JSON mark
 * and a protobuf field number from 1 to 83, and no logic beyond one enum wrapper. Numbered slots
 * such as goals, rewards, items and rare drops are separate fields rather than arrays, so code
 * reading them picks each slot by name. Protobuf field numbers identify each value in stored data,
 * so changing or reusing one stops older data from loading into the right field.
 */
using CodeTitans.JSon;
using ProtoBuf;

[JSonSerializable()]
[ProtoContract()]
public class SceneConfigure
{
	[Column("LevelName")]
	[ProtoMember(1)]
	[JSonMember()]
	public string LevelName;
	
	[Column("StageName")]
	[JSonMember()]
	[ProtoMember(2)]
	public string StageName;
	
	[JSonMember()]
	[ProtoMember(3)]
	[Column("StageDescription")]
	public string StageDescription;
	
	[Column("GoalDescription")]
	[JSonMember()]
	[ProtoMember(4)]
	public string GoalDescription;

	[Column("GoalType")]
	[JSonMember()]
	[ProtoMember(5)]
	public int GoalType;
	
	/// <summary>
	/// Goal slots 1 to 3 are ID and amount pairs, with tags 6 to 11 interleaved so each ID sits
	/// next to its amount.
	/// </summary>
	[Column("GoalID1")]
	[ProtoMember(6)]
	[JSonMember()]
	public int GoalID1;
	
	[ProtoMember(7)]
	[Column("GoalAmount1")]
	[JSonMember()]
	public int GoalAmount1;
	
	[Column("GoalID2")]
	[JSonMember()]
	[ProtoMember(8)]
	public int GoalID2;
	
	[JSonMember()]
	[Column("GoalAmount2")]
	[ProtoMember(9)]
	public int GoalAmount2;
	
	[ProtoMember(10)]
	[Column("GoalID3")]
	[JSonMember()]
	public int GoalID3;
	
	[JSonMember()]
	[Column("GoalAmount3")]	
	[ProtoMember(11)]
	public int GoalAmount3;
	
	[Column("ImageName")]
	[ProtoMember(12)]
	[JSonMember()]
	public string ImageName;

	[ProtoMember(13)]
	[JSonMember()]
	[Column("StageFileName")]
	public string StageFileName;
	
	[JSonMember()]
	[Column("LevelID")]
	[ProtoMember(14)]
	public int LevelID;
	
	[Column("StageId")]
	[ProtoMember(15)]
	[JSonMember()]
	public int StageId;
	
	/// <summary>
	/// Entry requirements; requireitem and requireitemCount pair up as an item and its count.
	/// </summary>
	[Column("requireLv")]
	[ProtoMember(16)]
	[JSonMember()]
	public int requireLv;
	
	[ProtoMember(17)]
	[JSonMember()]
	[Column("requireType")]
	public int requireType;
	
	[Column("requireAP")]
	[JSonMember()]
	[ProtoMember(18)]
	public int requireAP;
	
	[Column("requireitem")]
	[ProtoMember(19)]
	[JSonMember()]
	public int requireitem;
	
	[JSonMember()]
	[ProtoMember(20)]
	[Column("requireitemCount")]
	public int requireitemCount;
	
	[JSonMember()]
	[Column("questID")]
	[ProtoMember(21)]
	public int questID;
	
	/// <summary>
	/// StageKind plus four numbered StageKind fields, tags 22 to 26, each with its own column.
	/// </summary>
	[ProtoMember(22)]
	[Column("StageKind")]
	[JSonMember()]
	public int StageKind;
	
	[JSonMember()]
	[Column("StageKind1")]
	[ProtoMember(23)]
	public int StageKind1;
	
	[JSonMember()]
	[Column("StageKind2")]
	[ProtoMember(24)]
	public int StageKind2;
	
	[JSonMember()]
	[Column("StageKind3")]
	[ProtoMember(25)]
	public int StageKind3;
	
	[JSonMember()]
	[Column("StageKind4")]
	[ProtoMember(26)]
	public int StageKind4;

	[JSonMember()]
	[Column("TimeLimit")]
	[ProtoMember(27)]
	public int TimeLimit;
	
	/// <summary>
	/// Fixed reward totals come first, then four reward slots, each a type, item and amount triple.
	/// Slot n uses tags 29+3n to 31+3n, so slot 2 is 35, 36 and 37. In the column names, Type and
	/// Amount use LevelReward while Item uses LevelRewards.
	/// </summary>
	[ProtoMember(28)]
	[Column("LevelRewardsGold")]
	[JSonMember()]
	public int LevelRewardsGold;
	
	[JSonMember()]
	[ProtoMember(29)]
	[Column("LevelRewardsCoin")]
	public int LevelRewardsCoin;
	
	[ProtoMember(30)]
	[Column("LevelRewardsFP")]
	[JSonMember()]
	public int LevelRewardsFP;
	
	[JSonMember()]
	[ProtoMember(31)]
	[Column("LevelRewardsExp")]
	public int LevelRewardsExp;
	
	[ProtoMember(32)]
	[Column("LevelRewardType1")]
	[JSonMember()]
	public int LevelRewardType1;
	
	[JSonMember()]
	[Column("LevelRewardsItem1")]
	[ProtoMember(33)]
	public int LevelRewardsItem1;
	
	[Column("LevelRewardAmount1")]
	[ProtoMember(34)]
	[JSonMember()]
	public int LevelRewardAmount1;
	
	[Column("LevelRewardType2")]
	[ProtoMember(35)]
	[JSonMember()]
	public int LevelRewardType2;
	
	[JSonMember()]
	[ProtoMember(36)]
	[Column("LevelRewardsItem2")]
	public int LevelRewardsItem2;
	
	[Column("LevelRewardAmount2")]
	[JSonMember()]
	[ProtoMember(37)]
	public int LevelRewardAmount2;
	
	[JSonMember()]
	[Column("LevelRewardType3")]
	[ProtoMember(38)]
	public int LevelRewardType3;
	
	[ProtoMember(39)]
	[Column("LevelRewardsItem3")]
	[JSonMember()]
	public int LevelRewardsItem3;
	
	[ProtoMember(40)]
	[Column("LevelRewardAmount3")]
	[JSonMember()]
	public int LevelRewardAmount3;
	
	[ProtoMember(41)]
	[Column("LevelRewardType4")]
	[JSonMember()]
	public int LevelRewardType4;
	
	[JSonMember()]
	[Column("LevelRewardsItem4")]
	[ProtoMember(42)]
	public int LevelRewardsItem4;
	
	[JSonMember()]
	[Column("LevelRewardAmount4")]
	[ProtoMember(43)]
	public int LevelRewardAmount4;

	/// <summary>
	/// Item IDs 1 to 5 are not contiguous in tags: LevelCoin and LevelExp (45 and 46) sit between
	/// LevelItem1ID and LevelItem2ID.
	/// </summary>
	[JSonMember()]
	[Column("LevelItem1ID")]
	[ProtoMember(44)]
	public int LevelItem1ID;
	
	[Column("LevelCoin")]
	[JSonMember()]
	[ProtoMember(45)]
	public int LevelCoin;
	
	[Column("LevelExp")]
	[ProtoMember(46)]
	[JSonMember()]
	public int LevelExp;
	
	[Column("LevelItem2ID")]
	[JSonMember()]
	[ProtoMember(47)]
	public int LevelItem2ID;
	
	[JSonMember()]
	[ProtoMember(48)]
	[Column("LevelItem3ID")]
	public int LevelItem3ID;
	
	[ProtoMember(49)]
	[Column("LevelItem4ID")]
	[JSonMember()]
	public int LevelItem4ID;
	
	[JSonMember()]
	[ProtoMember(50)]
	[Column("LevelItem5ID")]
	public int LevelItem5ID;
	
	/// <summary>
	/// Rare drops are type and ID pairs; pairs 1 to 4 use tags 51 to 58 and pairs 5 to 8 continue
	/// at 75 to 82, so tag order is not slot order.
	/// </summary>
	[JSonMember()]
	[Column("RareDropType1")]
	[ProtoMember(51)]
	public int RareDropType1;
	
	[JSonMember()]
	[ProtoMember(52)]
	[Column("RareDrop1ID")]
	public int RareDrop1ID;
	
	[Column("RareDropType2")]
	[ProtoMember(53)]
	[JSonMember()]
	public int RareDropType2;
	
	[JSonMember()]
	[ProtoMember(54)]
	[Column("RareDrop2ID")]
	public int RareDrop2ID;
	
	[Column("RareDropType3")]
	[ProtoMember(55)]
	[JSonMember()]
	public int RareDropType3;
	
	[Column("RareDrop3ID")]
	[ProtoMember(56)]
	[JSonMember()]
	public int RareDrop3ID;
	
	[Column("RareDropType4")]
	[JSonMember()]
	[ProtoMember(57)]
	public int RareDropType4;
	
	[JSonMember()]
	[ProtoMember(58)]
	[Column("RareDrop4ID")]
	public int RareDrop4ID;
	
	[Column("ItemIcon")]
	[JSonMember()]
	[ProtoMember(59)]
	public string ItemIcon;
	
	[JSonMember()]
	[ProtoMember(60)]
	[Column("LevelX")]
	public int LevelX;

	[Column("LevelY")]
	[ProtoMember(61)]
	[JSonMember()]
	public int LevelY;
	
	[Column("StageType")]
	[ProtoMember(62)]
	[JSonMember()]
	public int StageType;
	
	[ProtoMember(63)]
	[Column("Music")]
	[JSonMember()]
	public string Music;

	/// <summary>
	/// The field names EventTypes and EventValues differ from their column names EventType and
	/// EventValue, so a search by column name will not find these fields.
	/// </summary>
	[ProtoMember(64)]
	[Column("EventType")]
	[JSonMember()]
	public int EventTypes;
	
	[JSonMember()]
	[Column("EventValue")]
	[ProtoMember(65)]
	public int EventValues;
	
	/// <summary>
	/// Enum wrapper over EventTypes with no attributes, so it is not serialized; the cast keeps any
	/// int, including ones that match no ActivityEventType member.
	/// </summary>
	public ActivityEventType ActivityEvent { get { return (ActivityEventType)EventTypes; } set { EventTypes = (int)value; } }
	
	/// <summary>
	/// Sweep, IsAssist and IsRelive are stored as int, not bool, so whatever number the data holds
	/// is kept as it is.
	/// </summary>
	[Column("Sweep")]
	[ProtoMember(66)]
	[JSonMember()]
	public int Sweep;

	[Column("IsAssist")]
	[JSonMember()]
	[ProtoMember(67)]
	public int IsAssist;
	
	[JSonMember()]
	[ProtoMember(68)]
	[Column("IsRelive")]
	public int IsRelive;
	
	[JSonMember()]
	[ProtoMember(69)]
	[Column("ActivityDifficulty")]
	public int ActivityDifficulty;
	
	[JSonMember()]
	[ProtoMember(70)]
	[Column("NextDifficulty")]
	public int NextDifficulty;
	
	[JSonMember()]
	[Column("StageGroup")]
	[ProtoMember(71)]
	public int StageGroup;

	/// <summary>
	/// Kept as a raw string; nothing in this record parses it, so any format check happens where it
	/// is read.
	/// </summary>
	[Column("OpenDate")]
	[ProtoMember(72)]
	[JSonMember()]
	public string OpenDate;
	
	[JSonMember()]
	[Column("ActivityDetails")]
	[ProtoMember(73)]
	public string ActivityDetails;
	
	[JSonMember()]
	[ProtoMember(74)]
	[Column("ActivityIcon")]
	public string ActivityIcon;
	
	[Column("RareDropType5")]
	[ProtoMember(75)]
	[JSonMember()]
	public int RareDropType5;

	[ProtoMember(76)]
	[JSonMember()]
	[Column("RareDrop5ID")]
	public int RareDrop5ID;
	
	[ProtoMember(77)]
	[Column("RareDropType6")]
	[JSonMember()]
	public int RareDropType6;

	[Column("RareDrop6ID")]
	[JSonMember()]
	[ProtoMember(78)]
	public int RareDrop6ID;
	
	[ProtoMember(79)]
	[Column("RareDropType7")]
	[JSonMember()]
	public int RareDropType7;

	[Column("RareDrop7ID")]
	[ProtoMember(80)]
	[JSonMember()]
	public int RareDrop7ID;

	[JSonMember()]
	[ProtoMember(81)]
	[Column("RareDropType8")]
	public int RareDropType8;

	[ProtoMember(82)]
	[Column("RareDrop8ID")]
	[JSonMember()]
	public int RareDrop8ID;

	/// <summary>
	/// 83 is the highest tag in use; a new field needs a fresh number above it rather than a reused
	/// one.
	/// </summary>
	[JSonMember()]
	[ProtoMember(83)]
	[Column("EnterTimes")]
	public int EnterTimes;
}
