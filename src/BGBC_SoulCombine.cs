using System.Collections;

/// <summary>
/// The soul combine tutorial (id 18): it has no steps and ends at once.
/// </summary>
public class BGBC_SoulCombine : TutorialInClient
{
    protected override IEnumerator GuideProcess()
    {
        OnTutorialEnd();
        yield break;
    }
}
