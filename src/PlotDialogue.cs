/// <summary>
/// The story dialogue, played in MenuPlot.
/// </summary>
public class PlotDialogue
{
    public void Hide()
    {
        Singleton<MenuPlot>.ins.Hide();
    }
}
