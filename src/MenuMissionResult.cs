//*********************************************************************
/// <summary>
///  Menu class of a mission's result
/// </summary>
//*********************************************************************
public class MenuMissionResult : MenuBase<MenuMissionResult>
{
}
