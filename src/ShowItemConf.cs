/*
 * One displayable item row holding an id, the atlas and sprite name used to draw it, a
 * SomethingType/SomethingId pair and an ItemName. Each field is bound to a protobuf tag and a
 * column of the same name.
 */
using ProtoBuf;
using CodeTitans.JSon;
[ProtoContract]
[JSonSerializable]
public class ShowItemConf {
    [JSonMember]
    [ProtoMember(1)]
    [Column("ShowItemId")]
    public int ShowItemId ;
    [ProtoMember(2)]
    [JSonMember]
    [Column("ShowItemAtlas")]
    public string ShowItemAtlas ;
    [ProtoMember(3)]
    [JSonMember]
    [Column("ShowItemSpriteName")]
    public string ShowItemSpriteName ;
    [Column("SomethingType")]
    [ProtoMember(4)]
    [JSonMember]
    public int SomethingType ;
    [Column("SomethingId")]
    [ProtoMember(5)]
    [JSonMember]
    public int SomethingId ;
    [Column("ItemName")]
    [JSonMember]
    [ProtoMember(6)]
    public string ItemName ;
    public ShowItemConf(){
    }
}
