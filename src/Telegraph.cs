/// <summary>
/// A message sent to an owner's state (State.OnMessage); the NPC states take none.
/// </summary>
public class Telegraph
{
}
