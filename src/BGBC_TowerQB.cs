using System.Collections;

/// <summary>
/// The tower quick battle tutorial (id 24): it has no steps and ends at once.
/// </summary>
public class BGBC_TowerQB : TutorialInClient
{
    protected override IEnumerator GuideProcess()
    {
        OnTutorialEnd();
        yield break;
    }
}
