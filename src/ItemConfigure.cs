/*
 * Describes one item row with a long ItemId, type and group codes, name, icon and description,
 * per-combat and carry limits, a skill id and two generic int arguments. Type is a typed
 * E_ItemType view over the ItemType column that casts in both directions. Writing either one
 * changes the same stored number.
 */
using System;
using ProtoBuf;
using CodeTitans.JSon;
[System.Serializable]
[ProtoContract]
[JSonSerializable]
public class ItemConfigure {
    [Column("id")]
    [ProtoMember(1)]
    [JSonMember]
    public long ItemId;
    [JSonMember]
    [Column("itemType")]
    [ProtoMember(2)]
    public int ItemType ;
    [ProtoMember(3)]
    [JSonMember]
    [Column("itemGroupType")]
    public int ItemGroupType ;
    [ProtoMember(4)]
    [Column("itemName")]
    [JSonMember]
    public string ItemName ;
    [JSonMember]
    [Column("itemIcon")]
    [ProtoMember(5)]
    public string ItemIcon ;
    [JSonMember]
    [ProtoMember(6)]
    [Column("maxUsePerCombat")]
    public int MaxUsePerCombat;
    [ProtoMember(7)]
    [Column("carryLimit")]
    [JSonMember]
    public int CarryLimit ;
    [JSonMember]
    [ProtoMember(8)]
    [Column("itemSkillId")]
    public int itemSkillId;
    [ProtoMember(9)]
    [Column("itemDescription")]
    [JSonMember]
    public string ItemDescription ;
    [JSonMember]
    [ProtoMember(10)]
    [Column("arg1")]
    public int arg1  ;
    [ProtoMember(11)]
    [Column("arg2")]
    [JSonMember]
    public int arg2  ;
    public ItemConfigure(){
    }
public E_ItemType Type
	{
		// No range check here, so a number not listed in E_ItemType yields an undefined enum
		// value.
		get { return (E_ItemType)ItemType; }
		set { ItemType = (int)value; }
	}
}
