public enum E_SkillTarget
{
    /// <summary>
    /// Foe targets are 1 to 3, own-team targets 11 to 14, and Special is 20, so each range leaves
    /// room for additions.
    /// </summary>
    FoeSingle = 1,             // 随机1名敌人
    FoeSingleAndNeighbour = 2, // 随机1名敌人，随机作用一名邻近的敌人(一半的伤害)
    FoeRandom = 3,             // 随机N名敌人

    Me = 11,                   // 单体(自己)
    MeAndNeighbour = 12,       // 自己和邻近的一个友方，一半伤害
    MeAliveRandom = 13,		   // 随机一名自己的队伍的活着成员
    MeDeadRandom = 14,		   // 随机一名自己的队伍的死亡成员

    Special = 20,              // 特殊目标判定
}
