/*
 * Two-field config row pairing an id with a cost, loadable from SQL, protobuf or JSON.
 */
using UnityEngine;
using ProtoBuf;
using CodeTitans.JSon;

[ProtoContract]
[JSonSerializable]
public class CarriageColldownResetConfigure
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
