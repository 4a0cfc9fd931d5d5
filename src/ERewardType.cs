using UnityEngine;

/// <summary>
/// 奖励类型
/// </summary>
public enum ERewardType : byte
{
    /// <summary>
    /// byte-backed; 7 to 14 are unassigned, and AP and BP share their numbers with E_ItemType.
    /// </summary>
    REWARD_PROPS = 1,   //  道具
    REWARD_MAID = 2,    //  猫猫
    REWARD_SILVER = 3,  //  铜币
    REWARD_GOLD = 4,    //  金币
    REWARD_FP = 5,	    //  友情点
    REWARD_GACHA	= 6,//  扭蛋
    REWARD_AP = 15,	    //  AP
    REWARD_BP = 16,	    //  BP
}
