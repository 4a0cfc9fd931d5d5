//*********************************************************************
/// <summary>
///  Menu class of the maid formation
/// </summary>
//*********************************************************************
public class MenuMaidFormation : MenuBase<MenuMaidFormation>
{
    public void Show(E_FormationCategory category)
    {
        base.Show(true);
    }
}
