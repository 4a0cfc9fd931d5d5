/// <summary>
/// What the player typed in before the role exists.
/// </summary>
public class GlobalPlayer
{
    public string name;
}
