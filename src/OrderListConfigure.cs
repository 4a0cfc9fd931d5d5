/*
 * Record pairing an id and a name with an events group number, tagged for column, JSON and
 * protobuf mapping.
 */
using ProtoBuf;
using CodeTitans.JSon;

[ProtoContract]
[JSonSerializable]
public class OrderListConfigure {
    [ColumnAttribute("id"),JSonMember,ProtoMember(1)]
    public int id;
    [ColumnAttribute("EventsGroupID"),JSonMember,ProtoMember(2)]
    public int EventsGroupID;
    [ColumnAttribute("Name"),JSonMember,ProtoMember(3)]
    public string Name;
}
