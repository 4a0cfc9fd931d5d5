/// <summary>
/// Formation groups: one for exploring and one for the tower.
/// </summary>
public enum E_FormationCategory
{
    Explore = 0,
    Tower,
}
