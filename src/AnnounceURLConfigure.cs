/*
 * Record of an integer ID and a URL string, each tagged with a column name plus JSON and protobuf
 * markers.
 */
using ProtoBuf;
using CodeTitans.JSon;

[JSonSerializable]
[ProtoContract]
public class AnnounceURLConfigure {
    [ColumnAttribute("UID"),JSonMember,ProtoMember(1)]
     public int ID;
    [ColumnAttribute("URL"),JSonMember,ProtoMember(2)]
     public string URL;
}
