/*
 * This is the ladder record read from protobuf or JSON: wins, losses and score, plus today's wins,
 * worship count and the daily reward flag.
 */
using CodeTitans.JSon;
using ProtoBuf;


[ProtoContract, JSonSerializable]
public class RespLadderInfo
{
    [ProtoMember(1), JSonMember]
    public int win;

    [ProtoMember(2), JSonMember]
    public int lose;

    [ProtoMember(3), JSonMember]
    public int score;
    //今天胜利次数
    [ProtoMember(4), JSonMember]
    public int times;
    //膜拜次数
    [ProtoMember(5), JSonMember]
    public int worship;

    //排行榜每日首次奖励标志
    [ProtoMember(6), JSonMember]
    public int wsflag;
}
