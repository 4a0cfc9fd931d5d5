/*
 * One role row holding a RoleId, a photo name and a description, mapped to protobuf tags 1 to 3
 * and same-named columns.
 */
using ProtoBuf;
using CodeTitans.JSon;
[ProtoContract]
[JSonSerializable]
public class RoleConf {
    [ProtoMember(1)]
    [Column("RoleId")]
    [JSonMember]
    public int RoleId ;
    [JSonMember]
    [ProtoMember(2)]
    [Column("RolePhoto")]
    public string RolePhoto ;
    [ProtoMember(3)]
    [Column("RoleDescription")]
    [JSonMember]
    public string RoleDescription ;
    public RoleConf(){
    }
}
