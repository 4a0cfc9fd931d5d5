//*********************************************************************
/// <summary>
///  Menu class of the ladder battle preparation
/// </summary>
//*********************************************************************
public class MenuBattlePrepareLadder : MenuBase<MenuBattlePrepareLadder>
{
}
