using System.Collections;

/// <summary>
/// The beginner guide's create-role tutorial (id 1): the new player names a role in the
/// create-role menu, and the tutorial ends when the menu closes on the created role.
/// </summary>
public class BGB_CreateRole : TutorialBehaviour
{
    protected override IEnumerator GuideProcess()
    {
        Singleton<MenuRoleCreate>.ins.Show(true);
        while (Singleton<MenuRoleCreate>.ins.IsShown) {
            yield return null;
        }
        OnTutorialEnd();
    }
}
