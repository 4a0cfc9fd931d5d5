/// <summary>
/// Battle action kinds; Pause is -1 and the rest count up from Attack at 0, so Die is 15.
/// </summary>
public enum E_BattleAction
{
    Pause = -1,
    Attack,
    Skill,
    Combo,
    Effect,
    AddBuff,
    RemoveBuff,
    Damage,
    Heal,
    AttackInRows,
    ChangeHP,
    AddShield,
    RemoveShield,
    ReceiveFetalAttack,
    BattleItem,
    CaptainSkill,
    Die,
    Revive,
    UnionAttack,
    StartImmune,
    StopImmune,
}
