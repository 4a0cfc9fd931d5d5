//*********************************************************************
//  controller of MenuWorldMap: the stage the player picked
//*********************************************************************
public class UIMenuWorldMap : MenuRootController
{
    public int SelectId { get; set; }
    public int SelectArrayIdIndex { get; set; }
    public bool SelectLevel { get; set; }
}
