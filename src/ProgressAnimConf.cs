/*
 * One progress-animation row with an Id and a SomethingType/SomethingId pair, mapped to protobuf
 * tags 1 to 3.
 */
using ProtoBuf;
using CodeTitans.JSon;
[ProtoContract]
[JSonSerializable]
public class ProgressAnimConf {
    [ProtoMember(1)]
    [JSonMember]
    [Column("Id")]
    public int Id ;
    [ProtoMember(2)]
    [JSonMember]
    [Column("SomethingType")]
    public int SomethingType ;
    [ProtoMember(3)]
    [JSonMember]
    [Column("SomethingId")]
    public int SomethingId ;
    public ProgressAnimConf(){
    }
}
