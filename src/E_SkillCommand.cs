public enum E_SkillCommand
{
    /// <summary>
    /// Values 0 to 5 in declared order.
    /// </summary>
    Claw = 0,       // 直接攻击
    SingleParticle, // 单体特效
    Bullet,         // 子弹
    TeamParticle,   // 集团特效
    AttackInRow,    // 以列为单位攻击, eg. 寒蛇锥
    Absorb,         // 攻击吸收
}
