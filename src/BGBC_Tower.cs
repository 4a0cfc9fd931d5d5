using System.Collections;

/// <summary>
/// The tower tutorial (id 23): it has no steps and ends at once.
/// </summary>
public class BGBC_Tower : TutorialInClient
{
    protected override IEnumerator GuideProcess()
    {
        OnTutorialEnd();
        yield break;
    }
}
