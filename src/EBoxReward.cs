using UnityEngine;

/// <summary>
/// 扭蛋奖励类型
/// </summary>
public enum EBoxReward : byte
{
    /// <summary>
    /// byte-backed protocol value; NONE never appears in a reward.
    /// </summary>
    NONE = 0,           //  无献身，奖励中不会返回这个值。
    ITEMS = 1,          //  道具
    MAIDS = 2,          //  猫猫
    SILVER = 3,         //  铜币
    GOLD = 4,           //  金币
    FP = 5,             //  友情点
    TICKET = 6,         //  钻石票
}
