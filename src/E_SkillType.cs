public enum E_SkillType
{
    /// <summary>
    /// Majou skills are 1 and 2, combo skills 3 and 4, followed by leader, item and other.
    /// </summary>
    ActiveMajou = 1, // 魔装(自动发动)
    PassiveMajou = 2,// 魔装(攻击时选择使用)
    ActiveCombo = 3, // 合体技(自动发动)
    PassiveCombo = 4,// 合体技(攻击时选择使用)
    Leader = 5,      // 领袖技
    Item = 6,        // 道具技
	Other = 7,       // 动态猫耳技能
}
