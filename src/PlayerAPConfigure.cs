/*
 * One action-point row holding an id, the apPlus amount, and the player level and VIP level that
 * unlock it. The member names differ in case from the APplus and unlockVipLv columns.
 */
using ProtoBuf;
using CodeTitans.JSon;
[JSonSerializable]
[ProtoContract]
public class PlayerAPConfigure {
    [JSonMember]
    [ProtoMember(1)]
    [Column("id")]
    public int id ;
    [JSonMember]
    [ProtoMember(2)]
    [Column("APplus")]
    public int apPlus ;
    [JSonMember]
    [ProtoMember(3)]
    [Column("unlockLv")]
    public int unlockLv ;
    [Column("unlockVipLv")]
    [ProtoMember(4)]
    [JSonMember]
    public int unlockVIPLv ;
    public PlayerAPConfigure(){
    }
}
