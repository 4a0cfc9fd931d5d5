/*
 * One announcement row holding an id, its Content text and a DoSomethingType/DoSomethingId pair,
 * mapped to protobuf tags 1 to 4 and same-named columns.
 */
using ProtoBuf;
using CodeTitans.JSon;
[ProtoContract]
[JSonSerializable]
public class AnnounceConf {
    [JSonMember]
    [ProtoMember(1)]
    [Column("Id")]
    public int Id ;
    [Column("Content")]
    [ProtoMember(2)]
    [JSonMember]
    public string Content ;
    [ProtoMember(3)]
    [JSonMember]
    [Column("DoSomethingType")]
    public int DoSomethingType ;
    [Column("DoSomethingId")]
    [JSonMember]
    [ProtoMember(4)]
    public int DoSomethingId ;
    public AnnounceConf(){
    }
}
