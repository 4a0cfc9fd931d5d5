/// <summary>
/// A state of its owner's state machine: entered, run each frame, left, and asked to take a
/// message.
/// </summary>
public abstract class State<T>
{
    public abstract void Enter(T owner);
    public abstract void Execute(T owner);
    public abstract void Exit(T owner);
    public abstract bool OnMessage(T owner, Telegraph telegraph);
}
