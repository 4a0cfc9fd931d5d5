public enum E_SkillTiming
{
    /// <summary>
    /// Numbered 1 to 8 by trigger moment.
    /// </summary>
    BeforeNormalAttack = 1, // 普通攻击之前
    BeforeTeamAction = 2, // 同盟攻击之前
    BeforeBattle = 3, // 战斗开始时
    AfterBattle = 4, // 战斗结束时
    FatalAttacked = 5, // 受到致命一击
    AfterFatalAttack = 6, // 致命一击之后
    AfterNormalAttack = 7, // 普通攻击之后
    AfterSummonSkill = 8, // 发动合体技之后
}
