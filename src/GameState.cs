//*************************************************************************
/// <summary>
/// One state of the game flow. GameStateManager enters and leaves it.
/// </summary>
//*************************************************************************
public class GameState
{
    public virtual void OnEnter()
    {
    }

    public virtual void OnLeave()
    {
    }
}
