public enum E_SkillCondition
{
    /// <summary>
    /// None is 0; each condition below is a check applied before a skill triggers.
    /// </summary>
    None = 0,

    HasBuffInTeam,      // True if any of team members hava the specified buff.

    HasAvailaleTeammate,// True if team has enough members to make double attack.

    HasDeadTeammate,    // True if team has any dead teamate.

    MaxLevelReached,    // ture if team's skill gauge reachs its max.

    FirstActionInTeam,  // True if there is any one performed action.

    HPLowerThanX,       // True if target's has less HP points than perentage of X.

    HasUnusedSummonSkill, // 是否有没有使用过的自动召唤技

    NotTriggeredInBattle, // True if no skill triggered during one battle.

    HasEnemyAndNotTriggeredInRound, // True if there are enemies, and skill not triggered this round.

    /// <summary>
    /// SIZE counts the conditions, so new conditions go above it.
    /// </summary>
    SIZE,
}
