using System.Collections;

/// <summary>
/// The gacha tutorial before the missions (id 5): it has no steps and ends at once.
/// </summary>
public class BGB2_Gacha : TutorialBeforeMission
{
    protected override IEnumerator GuideProcess()
    {
        OnTutorialEnd();
        yield break;
    }
}
