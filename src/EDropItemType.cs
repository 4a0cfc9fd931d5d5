/*
 * Byte codes for what a mission drop contains, numbered from 1.
 */
using UnityEngine;

/// <summary>
/// 任务掉落对应类型
/// </summary>
[System.Reflection.ObfuscationAttribute(Exclude = true)]
public enum EDropItemType : byte
{
    MAIDS = 1,
    GLOD = 2,
    PROPS = 3,
    PVPCHIP = 4,
    SILVER = 5,
    FP=6
}
