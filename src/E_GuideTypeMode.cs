/// <summary>
/// In-client tutorial ids (TutorialManager.TutorialsInClient) started from the lobby
/// </summary>
public static class E_GuideTypeMode
{
    public const int NearCollect = 25;       // BGBC_CollectAndEnhance: collect with a carriage, then train a maid
}
