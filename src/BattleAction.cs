using ProtoBuf;
using CodeTitans.JSon;

/// <summary>
/// An action a team's player set up before a battle; the battle log carries it unread.
/// </summary>
[ProtoContract]
[JSonSerializable]
public class BattleAction
{
}
