public enum E_ItemType
{
    /// <summary>
    /// Values come from data, so keep the explicit numbers.
    /// </summary>
    None = 0,
    Offensive = 1,         // 攻击用道具
    Defensive = 2,         // 防卫用道具
    MaidCatch = 3,         // 猫耳捕获用道具
    MaidStrengthen = 4,    // 猫耳强化用道具
    MaidCombine = 5,       // 猫耳合体技用
    Mission = 6,           // 特殊道具，可以直接使用，合集材料，请求材料的等等
    Material = 7,          // 炼金材料：红黄绿蓝
    Other = 8,             // 其他
    MaidSoul = 9,          // 猫魂生成用素材
    GiftBox = 10,          // 礼盒
    GiftBag = 11,          // 礼包
    ExpaMaid = 12,         // 膨胀猫耳
    PVPRank = 13,          // Pvp用的奖励道具
	/// <summary>
	/// 14 is unassigned; AP and BP share their numbers with ERewardType and E_MenuAPBP.
	/// </summary>
	AP = 15,	           // AP
	BP = 16,	           // BP
	SweepPoint = 17,	   // 敌情侦察图标
	/// <summary>
	/// Attack and Charge are the items checked first when AP or BP runs short.
	/// </summary>
	Attack = 18,           // 用于检查是否有充足的AP的优先使用道具
	Charge = 19,           // 用于检查是否有充足的BP的优先使用道具
}
