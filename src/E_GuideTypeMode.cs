/// <summary>
/// In-client tutorial ids (TutorialManager.TutorialsInClient) started from the lobby
/// </summary>
public enum E_GuideTypeMode
{
    NearCollect = 25,       // BGBC_CollectAndEnhance: collect with a carriage, then train a maid
}
