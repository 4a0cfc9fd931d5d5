/// <summary>
/// Which object an animation targets: a GameObject or the battle menu background.
/// </summary>
public enum E_AnimTarget
{
    GameObject = 0,
    MenuBattleBG,
}
