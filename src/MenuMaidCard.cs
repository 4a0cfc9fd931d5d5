//*********************************************************************
/// <summary>
///  Menu class of a maid's card
/// </summary>
//*********************************************************************
public class MenuMaidCard : MenuBase<MenuMaidCard>
{
}
