/// <summary>
/// Kinds of lock condition: by tutorial index or by mission.
/// </summary>
public enum E_LockType
{
    TutorialIndex = 1,
    Mission = 2,
}
