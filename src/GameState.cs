/// <summary>
/// One state of the game flow. GameStateManager enters it.
/// </summary>
public class GameState
{
    public virtual void OnEnter()
    {
    }
}
