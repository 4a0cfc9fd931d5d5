using ProtoBuf;
using CodeTitans.JSon;

//*************************************************************************
/// <summary>
/// One round of a played battle; the battle log carries the rounds unread.
/// </summary>
//*************************************************************************
[ProtoContract]
[JSonSerializable]
public class BattleRound
{
}
