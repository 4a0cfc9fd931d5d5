/// <summary>
/// What the map scene loads: the stage picked on the world map, and the detail level.
/// </summary>
public class LoadMap : MonoSingleton<LoadMap>
{
    public bool LowDetails { get; set; }
    public bool SelectLevel { get; set; }
    public int SelectArrayIdIndex { get; set; }
    public int SelectId { get; set; }
}
