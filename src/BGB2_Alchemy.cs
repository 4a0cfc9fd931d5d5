using System.Collections;

/// <summary>
/// The alchemy tutorial in a mission (id 14): it has no steps and ends at once.
/// </summary>
public class BGB2_Alchemy : TutorialInMission
{
    protected override IEnumerator GuideProcess()
    {
        OnTutorialEnd();
        yield break;
    }
}
