/// <summary>
/// Alchemy skill kind codes: role skill is 1, combo skill is 2.
/// </summary>
public enum ALCHEMY_SKILL_TYPE
{
    TYPE_ROLE = 1,
    TYPE_COMBO  = 2,
}
