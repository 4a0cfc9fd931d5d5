/// <summary>
/// Codes for scripted actions; the numbers are fixed and skip 10, 11 and 14.
/// </summary>
public enum DoSomethingType
{
    None = 0,
    Talk = 1,
    Announce = 2,
    Story = 3,
    Show = 4,
    CreatRole = 5,
    CreatName = 6,
    AttackScreenShake = 7,
    ObtainCards = 8,
    MainMenu =9,
    DialogueEnd =12,
    TestDialogueEnd =13,
    BackStateMachine = 15,
    BeginnerGuideDialogueEnd = 16,
}
