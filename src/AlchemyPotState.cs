/// <summary>
/// Alchemy pot states: None is -1, Idle is 0 and Metallurge is 1.
/// </summary>
public enum AlchemyPotState
{
    None    = -1,
    Idle    = 0,
    Metallurge,// == 1
}
