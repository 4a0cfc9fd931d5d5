using ProtoBuf;
using CodeTitans.JSon;

/// <summary>
/// One VIP level (vip.xls): the recharge that reaches it and the bonuses it grants.
/// </summary>
[ProtoContract, JSonSerializable]
public class VIPConfigure
{
    [ProtoMember(1), JSonMember]
    public int Id;
    [ProtoMember(2), JSonMember]
    public int Recharge;
    [ProtoMember(3), JSonMember]
    public int AdditiveAP;
    [ProtoMember(4), JSonMember]
    public int SweepTime;
    [ProtoMember(5), JSonMember]
    public int SbossForceRebornplus;
}
