//*********************************************************************
/// <summary>
///  Menu class of the battle
/// </summary>
//*********************************************************************
public class MenuBattle : MenuBase<MenuBattle>
{
}
