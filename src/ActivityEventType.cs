using UnityEngine;

/// <summary>
/// 活动事件 服务器数值
/// </summary>
public enum ActivityEventType
{
    /// <summary>
    /// Server-supplied values start at 0 and increase in order, so the member order must match the
    /// server.
    /// </summary>
    MAID_EFFECT=0,  //猫耳浓度
    GOLD_EFFECT,    //金币掉落倍数
    EXP_EFFECT,     //角色、猫耳经验
    MATERIAL_EFFECT,//素材掉落倍数
    AP_EFFECT,	    //AP无上限
    FP_EFFECT,	    //加成Friend Point
    BP_EFFECT,      //加成BP回复
}
