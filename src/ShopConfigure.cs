/*
 * Describes one shop entry: its cost type and amount, the item type, id and quantity sold, a
 * general purchase limit, and one limit for each VIP level from 0 to 10. C_Type and S_Type are
 * typed enum views over the CostType and ItemType columns. They cast in both directions, so
 * setting either view rewrites the stored int.
 */
using System;
using ProtoBuf;
using CodeTitans.JSon;
[System.Serializable]
[ProtoContract]
[JSonSerializable]
public class ShopConfigure {
    [Column("id")]
    [ProtoMember(1)]
    [JSonMember]
    public int id ;
    [ProtoMember(2)]
    [JSonMember]
    [Column("CostType")]
    public int CostType ;
    [Column("Cost")]
    [ProtoMember(3)]
    [JSonMember]
    public int Cost ;
    [ProtoMember(4)]
    [JSonMember]
    [Column("ItemType")]
    public int ItemType ;
    [ProtoMember(5)]
    [Column("ItemId")]
    [JSonMember]
    public int ItemId ;
    [ProtoMember(6)]
    [JSonMember]
    [Column("ItemAmount")]
    public int ItemAmount ;
    [JSonMember]
    [ProtoMember(7)]
    [Column("BuyLimit")]
    public int buyLimit ;
    /// <summary>
    /// Eleven separate fields, vip0Limit to vip10Limit, each have their own column and protobuf
    /// tags 8 to 18 in order. A new VIP level would need a new field and the next unused tag.
    /// </summary>
    [JSonMember]
    [ProtoMember(8)]
    [Column("Vip0Limit")]
    public int vip0Limit ;
    [JSonMember]
    [Column("Vip1Limit")]
    [ProtoMember(9)]
    public int vip1Limit ;
    [Column("Vip2Limit")]
    [JSonMember]
    [ProtoMember(10)]
    public int vip2Limit ;
    [ProtoMember(11)]
    [Column("Vip3Limit")]
    [JSonMember]
    public int vip3Limit ;
    [JSonMember]
    [ProtoMember(12)]
    [Column("Vip4Limit")]
    public int vip4Limit ;
    [ProtoMember(13)]
    [Column("Vip5Limit")]
    [JSonMember]
    public int vip5Limit ;
    [Column("Vip6Limit")]
    [ProtoMember(14)]
    [JSonMember]
    public int vip6Limit ;
    [ProtoMember(15)]
    [Column("Vip7Limit")]
    [JSonMember]
    public int vip7Limit ;
    [JSonMember]
    [ProtoMember(16)]
    [Column("Vip8Limit")]
    public int vip8Limit ;
    [JSonMember]
    [Column("Vip9Limit")]
    [ProtoMember(17)]
    public int vip9Limit ;
    [ProtoMember(18)]
    [Column("Vip10Limit")]
    [JSonMember]
    public int vip10Limit ;
    public ShopConfigure(){
    }
public E_CostType C_Type
	{
		// Unchecked cast, so a value outside E_CostType comes back as an undefined member, and the
		// same holds for S_Type with E_ShopItemType.
		get { return (E_CostType)CostType; }
		set { CostType = (int)value; }
	}
	
	public E_ShopItemType S_Type
	{
		get { return (E_ShopItemType)ItemType; }
		set { ItemType = (int)value; }
	}
}
