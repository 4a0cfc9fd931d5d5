/*
 * Holds one alchemy formula row: its name and icon, requirements, chance and experience, seven
 * material ID and count pairs, four output item slots, and cost and failure settings. Protobuf and
 * the JSON serializer read and write each member by its tag and marker. The enum-typed members
 * FormulaType and Item1Type through Item4Type carry no tags. Each one is stored through an int
 * property that casts to and from the enum, so stored and table data see plain integers.
 */
using UnityEngine;

using ProtoBuf;
using CodeTitans.JSon;

[ProtoContract]
[JSonSerializable]
public class FormulaConfigure {
	[ProtoMember(1), Column("id")]
	[JSonMember]
	public long FormulaId;
	[ProtoMember(2), Column("formulaName")]
	[JSonMember]
	public string FormulaName;
	[ProtoMember(3), Column("spriteName")]
	[JSonMember]
	public string SpriteName;
	[ProtoMember(4), Column("atlasName")]
	[JSonMember]
	public string AtlasName;
	/// <summary>
	/// Not serialized directly; the tagged iFormulaType property below reads and writes it.
	/// </summary>
	public FORMULA_TYPE FormulaType;
	[ProtoMember(5), Column("formulaType")]
	[JSonMember]
	public int iFormulaType { get { return (int)FormulaType; } set { FormulaType = (FORMULA_TYPE)value; } }
	[ProtoMember(6), Column("requireAlchemyLv")]
	[JSonMember]
	public int RequireAlchemyLevel;
	[ProtoMember(7), Column("requireTime")]
	[JSonMember]
	public int RequireTime;
	[ProtoMember(8), Column("chance")]
	[JSonMember]
	public int Chance;
	[ProtoMember(9), Column("requireMaidClass")]
	[JSonMember]
	public long RequireMaidClass;
	[ProtoMember(10), Column("successGainEXP")]
	[JSonMember]
	public int SuccessGainEXP;
	/// <summary>
	/// Materials use seven ID and count pairs on tags 11 through 24, ID first, then count.
	/// </summary>
	[ProtoMember(11), Column("material1ID")]
	[JSonMember]
	public long Material1ID;
	[ProtoMember(12), Column("material1Count")]
	[JSonMember]
	public int Material1Count;
	[ProtoMember(13), Column("material2ID")]
	[JSonMember]
	public long Material2ID;
	[ProtoMember(14), Column("material2Count")]
	[JSonMember]
	public int Material2Count;
	[ProtoMember(15), Column("material3ID")]
	[JSonMember]
	public long Material3ID;
	[ProtoMember(16), Column("material3Count")]
	[JSonMember]
	public int Material3Count;
	[ProtoMember(17), Column("material4ID")]
	[JSonMember]
	public long Material4ID;
	[ProtoMember(18), Column("material4Count")]
	[JSonMember]
	public int Material4Count;
	[ProtoMember(19), Column("material5ID")]
	[JSonMember]
	public long Material5ID;
	[ProtoMember(20), Column("material5Count")]
	[JSonMember]
	public int Material5Count;
	[ProtoMember(21), Column("material6ID")]
	[JSonMember]
	public long Material6ID;
	[ProtoMember(22), Column("material6Count")]
	[JSonMember]
	public int Material6Count;
	[ProtoMember(23), Column("material7ID")]
	[JSonMember]
	public long Material7ID;
	[ProtoMember(24), Column("material7Count")]
	[JSonMember]
	public int Material7Count;
	/// <summary>
	/// Each of the four output slots uses three consecutive tags in the order chance, type, id,
	/// covering tags 25 through 36. The type is stored through an int property, as with
	/// FormulaType.
	/// </summary>
	[ProtoMember(25), Column("item1Chance")]
	[JSonMember]
	public int Item1Chance;
	/// <summary>
	/// Backing field for iItem1Type; Item2Type through Item4Type follow the same pattern.
	/// </summary>
	public ITEM_TYPE Item1Type;
	[ProtoMember(26), Column("item1Type")]
	[JSonMember]
	public int iItem1Type { get { return (int)Item1Type; } set { Item1Type = (ITEM_TYPE)value; } }
	[ProtoMember(27), Column("item1Id")]
	[JSonMember]
	public long Item1Id;
	[ProtoMember(28), Column("item2Chance")]
	[JSonMember]
	public int Item2Chance;
	public ITEM_TYPE Item2Type;
	[ProtoMember(29), Column("item2Type")]
	[JSonMember]
	public int iItem2Type { get { return (int)Item2Type; } set { Item2Type = (ITEM_TYPE)value; } }
	[ProtoMember(30), Column("item2Id")]
	[JSonMember]
	public long Item2Id;
	[ProtoMember(31), Column("item3Chance")]
	[JSonMember]
	public int Item3Chance;
	public ITEM_TYPE Item3Type;
	[ProtoMember(32), Column("item3Type")]
	[JSonMember]
	public int iItem3Type { get { return (int)Item3Type; } set { Item3Type = (ITEM_TYPE)value; } }
	[ProtoMember(33), Column("item3Id")]
	[JSonMember]
	public long Item3Id;
	[ProtoMember(34), Column("item4Chance")]
	[JSonMember]
	public int Item4Chance;
	public ITEM_TYPE Item4Type;
	[ProtoMember(35), Column("item4Type")]
	[JSonMember]
	public int iItem4Type { get { return (int)Item4Type; } set { Item4Type = (ITEM_TYPE)value; } }
	[ProtoMember(36), Column("item4Id")]
	[JSonMember]
	public long Item4Id;
	/// <summary>
	/// Protobuf identifies fields in stored data by tag number, so renumbering any tag, here or
	/// above, breaks reading data written earlier.
	/// </summary>
	[ProtoMember(37), Column("critChanceParam")]
	[JSonMember]
	public float CritChanceParam;
	[ProtoMember(38), Column("formulaDescription")]
	[JSonMember]
	public string FormulaDescription;
	[ProtoMember(39), Column("requireCurrency")]
	[JSonMember]
	public int RequireCurrency;
	[ProtoMember(40), Column("failReturnType")]
	[JSonMember]
	public int FailReturnType;
	[ProtoMember(41), Column("formulaExpired")]
	[JSonMember]
	public int FormulaExpired;
}
