using ProtoBuf;
using CodeTitans.JSon;

/// <summary>
/// The single row of player rules (player.xls sheet 1): point caps and their recovery periods in
/// seconds, unlock levels and per-use costs.
/// </summary>
[ProtoContract, JSonSerializable]
public class PlayerAttributeConfigure
{
    [ProtoMember(1), JSonMember]
    public int maxAP;
    [ProtoMember(2), JSonMember]
    public int APRecovery;
    [ProtoMember(3), JSonMember]
    public int maxBP;
    [ProtoMember(4), JSonMember]
    public int BPRecovery;
    [ProtoMember(5), JSonMember]
    public int maxSweepPoint;
    [ProtoMember(6), JSonMember]
    public int SweepPointRecovery;
    [ProtoMember(7), JSonMember]
    public int maxMaidCount;
    [ProtoMember(8), JSonMember]
    public int expaMaidMax;
    [ProtoMember(9), JSonMember]
    public int towerLv;
    [ProtoMember(10), JSonMember]
    public int collectLv;
    [ProtoMember(11), JSonMember]
    public int pvpEntityValidTime;
    [ProtoMember(12), JSonMember]
    public int maxASP;
    [ProtoMember(13), JSonMember]
    public int bossCallRelive;
    [ProtoMember(14), JSonMember]
    public int sBossDailyForceReborn;
    /// <summary>
    /// Seconds of alchemy time that one gold skips.
    /// </summary>
    [ProtoMember(15), JSonMember]
    public int alchemyAccelarateGold;
    /// <summary>
    /// 1 loads the additional localization file after login.
    /// </summary>
    [ProtoMember(16), JSonMember]
    public int localizationMode;
}
