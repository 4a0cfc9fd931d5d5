/// <summary>
/// What a plot NPC shows: id, name, photo, which way it faces and which side its dialogue frame
/// opens to (1 right, 2 left), and whether it is a maid.
/// </summary>
public class GuideNPC
{
    public int nId;
    public string Name;
    public string Photo;
    public int toward;
    public int mDialogueFrameToward;
    public bool mIsMaid;
}
