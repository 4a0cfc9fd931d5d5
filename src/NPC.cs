using UnityEngine;

/// <summary>
/// NPC表情枚举
/// </summary>
public enum NPCExpression
{
    /// <summary>
    /// None is 0, and the other expressions run from 97 to 104.
    /// </summary>
    None = 0,	//新的表情枚举
    Common = 97,
    Orz = 98,
    Anger = 99,
    Happy = 100,
    Shy = 101,
    Surprise = 102,
    Serious = 103,
    Cry = 104,
}

/// <summary>
/// NPC状态
/// </summary>
public enum NPCState
{
    /// <summary>
    /// None is 0, Idle 1 and Talk 2.
    /// </summary>
    None = 0,
    Idle = 1,
    Talk = 2,
}
