//*********************************************************************
/// <summary>
///  Menu class of the rankings
/// </summary>
//*********************************************************************
public class MenuRanking : MenuBase<MenuRanking>
{
    public void Show(E_RankingType type)
    {
        base.Show(true);
    }
}
