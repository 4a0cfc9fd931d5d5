using System.Collections;

/// <summary>
/// The beginner guide's battle and strengthen tutorial (id 4): it has no steps and ends at once.
/// </summary>
public class BGB2_BattleAndStrengthen : TutorialBehaviour
{
    protected override IEnumerator GuideProcess()
    {
        OnTutorialEnd();
        yield break;
    }
}
