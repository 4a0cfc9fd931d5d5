/*
 * Row for one assist boss reward entry. Each field is tied to a column of the same name for SQL,
 * to a protobuf field number, and to JSON. The class holds only integers and has no logic.
 */
using UnityEngine;
using ProtoBuf;
using CodeTitans.JSon;

[ProtoContract]
[JSonSerializable]
public class AssistBossReward 
{
    #region save for sql  

    [ProtoMember(1)]
    [JSonMember]
    [Column("id")]
    public int id;

    /// <summary>
    /// Protobuf numbers 1 to 9 identify the members on the wire, so renumbering or reusing one
    /// breaks reading of data that is already serialized.
    /// </summary>
    [ProtoMember(2)]
    [JSonMember]
    [Column("PRewardType")]
    public int pRewardType;

    [ProtoMember(3)]
    [JSonMember]
    [Column("PRewardId")]
    public int pRewardId;

    [ProtoMember(4)]
    [JSonMember]
    [Column("PRewardNum")]
    public int pRewardNum;

    [ProtoMember(5)]
    [JSonMember]
    [Column("KRewardType")]
    public int kRewardType;

    [ProtoMember(6)]
    [JSonMember]
    [Column("KRewardId")]
    public int kRewardId;

    [ProtoMember(7)]
    [JSonMember]
    [Column("KRewardNum")]
    public int kRewardNum;

    [ProtoMember(8)]
    [JSonMember]
    [Column("PReward")]
    public int pReward;

    [ProtoMember(9)]
    [JSonMember]
    [Column("KReward")]
    public int kReward;
    
    #endregion
}
