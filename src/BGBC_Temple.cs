using System.Collections;

/// <summary>
/// The temple tutorial (id 20): it has no steps and ends at once.
/// </summary>
public class BGBC_Temple : TutorialInClient
{
    protected override IEnumerator GuideProcess()
    {
        OnTutorialEnd();
        yield break;
    }
}
