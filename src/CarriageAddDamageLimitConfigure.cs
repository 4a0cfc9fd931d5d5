/*
 * Plain config row, keyed by id, with vip, cost and damageLimitBonus integers, readable from SQL
 * columns, protobuf or JSON.
 */
using UnityEngine;
using ProtoBuf;
using CodeTitans.JSon;

[ProtoContract]
[JSonSerializable]
public class CarriageAddDamageLimitConfigure
{
    [JSonMember]
    [ProtoMember(1)]
    [Column("id")]
    public int id;


    [JSonMember]
    [ProtoMember(2)]
    [Column("vip")]
    public int vip;

    [JSonMember]
    [ProtoMember(3)]
    [Column("cost")]
    public int cost;


    [JSonMember]
    [ProtoMember(4)]
    [Column("damageLimitBonus")]
    public int damageLimitBonus;
}
