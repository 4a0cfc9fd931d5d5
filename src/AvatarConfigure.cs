/*
 * Holds one avatar row taken from the id, headPicId, startAP, startSP and startCP columns,
 * serializable both as JSON and as protobuf with tags 1 to 5.
 */
using ProtoBuf;
using CodeTitans.JSon;

[ProtoContract, JSonSerializable]
public class AvatarConfigure
{
    [ColumnAttribute("id")]
    [ProtoMember(1), JSonMember]
    public int ID;

    [ColumnAttribute("headPicId")]
    [ProtoMember(2), JSonMember]
    public int headPicID;

    [ColumnAttribute("startAP")]
    [ProtoMember(3), JSonMember]
    public int startAP;

    [ColumnAttribute("startSP")]
    [ProtoMember(4), JSonMember]
    public int startSP;

    [ColumnAttribute("startCP")]
    [ProtoMember(5), JSonMember]
    public int startCP;
}
