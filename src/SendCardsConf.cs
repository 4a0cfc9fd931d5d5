/*
 * Maps a SendCardsId to CardsId, which is kept as one string rather than a numeric id.
 */
using ProtoBuf;
using CodeTitans.JSon;
[ProtoContract]
[JSonSerializable]
public class SendCardsConf {
    [JSonMember]
    [ProtoMember(1)]
    [Column("SendCardsId")]
    public int SendCardsId ;
    [Column("CardsId")]
    [ProtoMember(2)]
    [JSonMember]
    public string CardsId ;
    public SendCardsConf(){
    }
}
