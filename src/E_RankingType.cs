/// <summary>
/// Ranking list shown by MenuRanking
/// </summary>
public enum E_RankingType
{
    AllRankings = 0,
}
