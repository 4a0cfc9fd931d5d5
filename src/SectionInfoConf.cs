/*
 * One section header row keyed by SectionId, with a Background number, ContentCount and
 * StartContentId values, and AnnounceId and StoryID links, all mapped to protobuf tags 1 to 6.
 */
using ProtoBuf;
using CodeTitans.JSon;
[JSonSerializable]
[ProtoContract]
public class SectionInfoConf {
    [ProtoMember(1)]
    [Column("SectionId")]
    [JSonMember]
    public int SectionId  ;
    [JSonMember]
    [ProtoMember(2)]
    [Column("Background")]
    public int Background  ;
    [JSonMember]
    [ProtoMember(3)]
    [Column("ContentCount")]
    public int ContentCount  ;
    [Column("StartContentId")]
    [JSonMember]
    [ProtoMember(4)]
    public int StartContentId  ;
    [ProtoMember(5)]
    [Column("AnnounceId")]
    [JSonMember]
    public int AnnounceId  ;
    [ProtoMember(6)]
    [Column("StoryID")]
    [JSonMember]
    public int StoryID  ;
    public SectionInfoConf(){
    }
}
