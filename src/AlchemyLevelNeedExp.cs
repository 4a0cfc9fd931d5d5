/*
 * One alchemy level row pairing a level number with its NextExp value, loadable through protobuf,
 * JSON or table columns.
 */
using ProtoBuf;
using CodeTitans.JSon;
[JSonSerializable]
[ProtoContract]
public class AlchemyLevelNeedExp {
    [ProtoMember(1)]
    [Column("Level")]
    [JSonMember]
    public int Level ;
    [Column("NextExp")]
    [JSonMember]
    [ProtoMember(2)]
    public int NextExp  ;
    public AlchemyLevelNeedExp(){
    }
}
