/*
 * Plain config row keyed by id, with a starting seat count, a starting damage limit and two hammer
 * repair amounts. It is serialized through SQL columns, protobuf and JSON, with no logic.
 */
using UnityEngine;
using ProtoBuf;
using CodeTitans.JSon;

[ProtoContract]
[JSonSerializable]
public class CarriageAttributeConfigure 
{
    [JSonMember]
    [ProtoMember(1)]
    [Column("id")]
    public int id;

    [JSonMember]
    [ProtoMember(2)]
    [Column("initSeatCount")]
    public int initSeatCount;

    [JSonMember]
    [ProtoMember(3)]
    [Column("initDamageLimit")]
    public int initDamageLimit;

    [JSonMember]
    [ProtoMember(4)]
    [Column("smallHammerRepair")]
    public int smallHammerRepair;

    [JSonMember]
    [ProtoMember(5)]
    [Column("bigHammerRepair")]
    public int bigHammerRepair;
}
