using UnityEngine;

/// <summary>
/// 礼品类型
/// </summary>
public enum EGiftBox : byte
{
    /// <summary>
    /// byte-backed gift kinds numbered 1 to 6, matching EBoxReward ITEMS to TICKET.
    /// </summary>
    GIFT_ITEM		= 1,	//道具
    GIFT_MAIDS		= 2,	//猫耳
    GIFT_SILVER		= 3,	//铜币
    GIFT_GOLD		= 4,	//金币
    GIFT_FP			= 5,	//友情点
    GIFT_TICKET		= 6		//钻石票
}
