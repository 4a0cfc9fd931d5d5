/// <summary>
/// 小红点提示类型
/// </summary>
public enum E_HintType
{
    /// <summary>
    /// Each hint occupies its own bit, so several hints fit in one int combined with |.
    /// </summary>
    None = 0,

    NewMail = 1 << 0,           // 是否有新的信息邮件
    NewFriend = 1 << 1,         // 是否有新的好友
    NewFriendRequest = 1 << 2,  // 是否有新的好友申请
    AlchemyComplete = 1 << 3,   // 炼成是否完成
    NewQuest = 1 << 4,          // 是否有新任务
    NewSideQuest = 1 << 5,      // 是否有新副线任务
    NewMap = 1 << 6,            // 是否有新地图
    CanCombine = 1 << 7,        // 是否可以合体
    MaidCountMax = 1 << 8,      // 猫耳是否达到上限
    /// <summary>
    /// Per-slot alchemy hints use bits 9 to 11, separate from the overall bit 3.
    /// </summary>
    AlchemyComplete1 = 1 << 9,  // 炼金1是否完成
    AlchemyComplete2 = 1 << 10, // 炼金2是否完成
    AlchemyComplete3 = 1 << 11, // 炼金3是否完成
    CollectComplete = 1 << 12,   // 发掘是否完成
    /// <summary>
    /// Per-slot collect hints use bits 13 to 15, separate from the overall bit 12.
    /// </summary>
    CollectComplete1 = 1 << 13,  // 发掘1是否完成
    CollectComplete2 = 1 << 14,  // 发掘2是否完成
    CollectComplete3 = 1 << 15,  // 发掘3是否完成
    NewAchievementTotal = 1 << 16,  // 成就栏是否有新信件、完成提示等
	/// <summary>
	/// Bits up to 19 are in use; a new hint needs bit 20 or above.
	/// </summary>
	NewDailyActivityAchievement = 1 << 17, // 菜单拉霸是否有新的提示
	NewSubAchievement = 1 << 18, // 成就点击按钮是否有新的提示
    NewDailyLoginReward = 1 << 19, // 每日登陆奖励、遗漏领取
}
