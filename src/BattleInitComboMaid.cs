using ProtoBuf;
using CodeTitans.JSon;

/// <summary>
/// A combo maid joining a team at the start of a battle; the battle log carries it unread.
/// </summary>
[ProtoContract]
[JSonSerializable]
public class BattleInitComboMaid
{
}
