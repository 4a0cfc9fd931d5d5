/// <summary>
/// Battle mode codes; Tutorial is 99, apart from the 0 to 4 range.
/// </summary>
public enum E_BattleType
{
    PVE = 0,
    PVP = 1,
    Ladder = 2,
    Tower = 3,
    Boss = 4,   //通常Boss
    Tutorial = 99
}
