using System.Collections;

/// <summary>
/// The soul give tutorial (id 17): it has no steps and ends at once.
/// </summary>
public class BGBC_SoulGive : TutorialInClient
{
    protected override IEnumerator GuideProcess()
    {
        OnTutorialEnd();
        yield break;
    }
}
