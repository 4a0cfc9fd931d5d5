using System.Collections;

/// <summary>
/// The carriage tutorial before the missions (id 8): it has no steps and ends at once.
/// </summary>
public class BGB2_Carriage : TutorialBeforeMission
{
    protected override IEnumerator GuideProcess()
    {
        OnTutorialEnd();
        yield break;
    }
}
