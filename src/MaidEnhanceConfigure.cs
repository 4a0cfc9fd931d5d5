/*
 * Holds per-maid enhancement settings and the formula for how many enhancement items a level
 * costs, both loaded as table rows serialized by JSON and protobuf. Each maid row gives, for each
 * of four attributes, a gain per level and a material item id. It resolves and caches those item
 * ids into item configurations on first use. The formula row multiplies a quadratic in rarity by a
 * quadratic in target level.
 */
using UnityEngine;
using ProtoBuf;
using CodeTitans.JSon;

[ProtoContract]
[JSonSerializable]
public class MaidEnhanceConfigure
{
	[JSonMember][ProtoMember(1)]
	[Column("id")]
	public int id;									//女仆ID
	[JSonMember][ProtoMember(2)]
	[Column("EnhanceLvMax")]
	public int EnhanceLvMax;						//最大强化等级
	[JSonMember][ProtoMember(3)]
	[Column("ATKUpPerLv")]
	public int ATKUpPerLv;							//女仆每级攻击上涨数值
	[JSonMember][ProtoMember(4)]
	[Column("ATKItem")]
	public int ATKItem;								//女仆对应攻击强化素材
	[JSonMember][ProtoMember(5)]
	[Column("DEFUpPerLv")]
	public int DEFUpPerLv;							//女仆每级防御上涨数值
	[JSonMember][ProtoMember(6)]
	[Column("DEFItem")]
	public int DEFItem;								//女仆对应防御强化素材
	[JSonMember][ProtoMember(7)]
	[Column("HPUpPerLv")]
	public int HPUpPerLv;							//女仆每级气血上涨数值
	[JSonMember][ProtoMember(8)]
	[Column("HPItem")]
	public int HPItem;								//女仆对应气血强化素材
	[JSonMember][ProtoMember(9)]
	[Column("ALCUpPerLv")]
	public int ALCUpPerLv;
	[JSonMember][ProtoMember(10)]
	[Column("ALCItem")]
	public int ALCItem;

	/// <summary>
	/// Maps an attribute to its per-level gain; any attribute other than the four handled returns
	/// 0.
	/// </summary>
	public int GetUpPerLv(MaidInfo.E_Attr attr)
	{
		switch (attr) {
		case MaidInfo.E_Attr.atk:
			return ATKUpPerLv;
		case MaidInfo.E_Attr.def:
			return DEFUpPerLv;
		case MaidInfo.E_Attr.hp:
			return HPUpPerLv;
		case MaidInfo.E_Attr.alc:
			return ALCUpPerLv;
		}
		return 0;
	}

	/// <summary>
	/// Same mapping as GetUpPerLv but to the material item id; 0 for an unhandled attribute.
	/// </summary>
	private int GetItemID(MaidInfo.E_Attr attr)
	{
		switch (attr) {
		case MaidInfo.E_Attr.atk:
			return ATKItem;
		case MaidInfo.E_Attr.def:
			return DEFItem;
		case MaidInfo.E_Attr.hp:
			return HPItem;
		case MaidInfo.E_Attr.alc:
			return ALCItem;
		}
		return 0;
	}

	private ItemConfigure[] m_itemConfs;

	/// <summary>
	/// Filled once, on first access, from StaticConfigure.ins.items. Later changes to that table
	/// are not picked up. A slot stays null when no item has a matching ItemId, since Find returns
	/// default then.
	/// </summary>
	private ItemConfigure[] ItemConfs		//强化预计评价所需要强化素材 素材数组0~3 对应 MaidInfo.E_Attr中的0~3 比如：0 是攻击素材
	{
		get {
			if (m_itemConfs == null) {
				int length = 4;
				m_itemConfs = new ItemConfigure[length];
				for (int i=0; i<length; ++i) {
					m_itemConfs[i] = StaticConfigure.ins.items.Find(x => x.ItemId == GetItemID((MaidInfo.E_Attr)i));
				}
			}
			return m_itemConfs;
		}
	}

	public ItemConfigure GetItemConf(MaidInfo.E_Attr attr)
	{
		// An attribute whose int value is outside 0 to 3 throws IndexOutOfRangeException here.
		return ItemConfs[(int)attr];
	}

	public static int MAXEnhanceLevel
	{
		get {
			// Uses the last row of the maidEnhances table. On a null or empty table, Tail returns
			// null and this access throws.
			return StaticConfigure.ins.maidEnhances.Tail().EnhanceLvMax;
		}
	}
}

[ProtoContract]
[JSonSerializable]
public class MaidEnhanceItemFormulaConfigure
{
	[JSonMember][ProtoMember(1)]
	[Column("rareSqrtFactor")]
	public float rareSqrtFactor;
	[JSonMember][ProtoMember(2)]
	[Column("rareLinrFactor")]
	public float rareLinrFactor;
	[JSonMember][ProtoMember(3)]
	[Column("rareConst")]
	public float rareConst;
	[JSonMember][ProtoMember(4)]
	[Column("lvSqrtFactor")]
	public float lvSqrtFactor;
	[JSonMember][ProtoMember(5)]
	[Column("lvLinrFactor")]
	public float lvLinrFactor;
	[JSonMember][ProtoMember(6)]
	[Column("lvConst")]
	public float lvConst;

	/// <summary>
	/// Example: rarity factors 1, 0, 1 with rarity 2 give 5, and level factors 0.5, 0, 0 with level
	/// 3 give 4.5. The product 22.5 floors to 22. FloorToInt rounds toward negative infinity, so a
	/// negative product rounds away from zero.
	/// </summary>
	public int GetItemCount(int rarity, int targetLevel)
	{
		float count = (rareSqrtFactor * rarity * rarity + rareLinrFactor * rarity + rareConst) *
			(lvSqrtFactor * targetLevel * targetLevel + lvLinrFactor * targetLevel + lvConst);
		return Mathf.FloorToInt(count);
	}
}
