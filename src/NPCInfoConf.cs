/*
 * One NPC row with an id, a type code, a name and a photo name, where IsMaid is stored as an int
 * rather than a bool. Each field maps to a protobuf tag and a table column.
 */
using ProtoBuf;
using CodeTitans.JSon;
[ProtoContract]
[JSonSerializable]
public class NPCInfoConf {
    [ProtoMember(1)]
    [Column("NPCId")]
    [JSonMember]
    public int NPCId ;
    [JSonMember]
    [Column("NPCType")]
    [ProtoMember(2)]
    public int NPCType;
    [ProtoMember(3)]
    [JSonMember]
    [Column("Name")]
    public string Name ;
    [Column("PhotoName")]
    [ProtoMember(4)]
    [JSonMember]
    public string PhotoName ;
    [Column("IsMaid")]
    [JSonMember]
    [ProtoMember(5)]
    public int IsMaid ;
    public NPCInfoConf(){
    }
}
