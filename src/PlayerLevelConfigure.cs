/*
 * Holds one player level row taken from the rank, exp, cp, maxFriend and matchCost columns, where
 * the field level is filled from the rank column; StaticConfigure keeps these rows in
 * playerLevels.
 */
using ProtoBuf;
using CodeTitans.JSon;

//玩家级别信息
[ProtoContract, JSonSerializable]
public class PlayerLevelConfigure
{
    // 等级　
    [ColumnAttribute("rank")]
    [ProtoMember(1), JSonMember]
    public int level;

    // 升级需要的经验
    [ColumnAttribute("exp")]
    [ProtoMember(2), JSonMember]
    public int exp;

    // 升级提升的　cp
    [ColumnAttribute("cp")]
    [ProtoMember(3), JSonMember]
    public int cp;

    [ColumnAttribute("maxFriend")]
    [ProtoMember(4), JSonMember]
    public int maxFriend;

    [ColumnAttribute("matchCost")]
    [ProtoMember(5), JSonMember]
    public int matchCost;
}
