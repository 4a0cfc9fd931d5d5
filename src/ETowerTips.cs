using UnityEngine;

/// <summary>
/// 通天塔的带战斗副本领取失败的提示类型
/// </summary>
public enum ETowerTips : byte
{
	/// <summary>
	/// byte-backed tip code, where 0 is the default when no specific tip applies.
	/// </summary>
	NONE = 0,			//  不是2,3时的默认返回
	EMPTYMAIDS = 1,		//	猫窝不足
	DEADMAIDS = 2,		//	猫猫死亡
}
