using System.Collections;

/// <summary>
/// The beginner guide's game target tutorial (id 2): it has no steps and ends at once.
/// </summary>
public class BGB_GameTarget : TutorialBehaviour
{
    protected override IEnumerator GuideProcess()
    {
        OnTutorialEnd();
        yield break;
    }
}
