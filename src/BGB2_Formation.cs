using System.Collections;

/// <summary>
/// The formation tutorial before the missions (id 7): it has no steps and ends at once.
/// </summary>
public class BGB2_Formation : TutorialBeforeMission
{
    protected override IEnumerator GuideProcess()
    {
        OnTutorialEnd();
        yield break;
    }
}
