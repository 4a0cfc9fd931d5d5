/// <summary>
/// The alchemy panels MetallurgePanelManager.ShowPanel switches between.
/// </summary>
public enum PanelIndex
{
    Main = 0,
    Formula,
}
