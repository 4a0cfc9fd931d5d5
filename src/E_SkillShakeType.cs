/// <summary>
/// Shake effect for a skill: none, shake the target or shake the screen.
/// </summary>
public enum E_SkillShakeType
{
    None = 0,
    ShakeTarget,
    ShakeScreen,
}
