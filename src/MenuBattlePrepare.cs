//*********************************************************************
/// <summary>
///  Menu class of the battle preparation
/// </summary>
//*********************************************************************
public class MenuBattlePrepare : MenuBase<MenuBattlePrepare>
{
}
