using System.Collections;

/// <summary>
/// The battle item tutorial in a mission (id 15): it has no steps and ends at once.
/// </summary>
public class BGB2_BattleItem : TutorialInMission
{
    protected override IEnumerator GuideProcess()
    {
        OnTutorialEnd();
        yield break;
    }
}
