/*
 * Plain config row of id, vip and cost integers, mapped for SQL columns, protobuf fields 1 to 3
 * and JSON.
 */
using UnityEngine;
using ProtoBuf;
using CodeTitans.JSon;

[ProtoContract]
[JSonSerializable]
public class CarriageAddSeatConfigure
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
}
