/// <summary>
/// Mission progress steps 0 to 7, from init through four dialog stages to finish.
/// </summary>
public enum E_MissionState
{
    State_Init = 0,
    State_DialogStart = 1,
    State_Dialog1 = 2,
    State_Dialog2 = 3,
    State_Dialog3 = 4,
    State_Dialog4 = 5,
    State_DialogFinish = 6,
    State_MissionFinish = 7,
}
