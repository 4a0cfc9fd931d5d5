using System.Collections;

/// <summary>
/// The beginner guide's new maids tutorial (id 3): it has no steps and ends at once.
/// </summary>
public class BGB_GetNewMaids : TutorialBehaviour
{
    protected override IEnumerator GuideProcess()
    {
        OnTutorialEnd();
        yield break;
    }
}
