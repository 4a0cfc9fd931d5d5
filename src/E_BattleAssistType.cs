/// <summary>
/// Kind of battle helper: none, an NPC or a friend.
/// </summary>
public enum E_BattleAssistType
{
    None = 0,
    NPC,
    Friend,
}
