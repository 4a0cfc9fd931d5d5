using System.Collections;

/// <summary>
/// The sweep tutorial (id 22): it has no steps and ends at once.
/// </summary>
public class BGBC_Sweep : TutorialInClient
{
    protected override IEnumerator GuideProcess()
    {
        OnTutorialEnd();
        yield break;
    }
}
