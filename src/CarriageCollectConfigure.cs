/*
 * Two-field config row of id and cost, mapped for SQL, protobuf and JSON.
 */
using UnityEngine;
using ProtoBuf;
using CodeTitans.JSon;

[ProtoContract]
[JSonSerializable]
public class CarriageCollectConfigure
{
    [JSonMember]
    [ProtoMember(1)]
    [Column("id")]
    public int id;

    [JSonMember]
    [ProtoMember(2)]
    [Column("cost")]
    public int cost;
}
