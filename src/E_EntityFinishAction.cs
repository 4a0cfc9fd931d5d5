/// <summary>
/// What follows when an entity finishes: next, auto next, mission finished or mission failed.
/// </summary>
public enum E_EntityFinishAction
{
    Action_NextEntity = 1,
	Action_MissionFinished = 2,
	Action_MissionFailed = 3,
	Action_AutoNextEntity = 4,
}
