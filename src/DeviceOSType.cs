/*
 * Device OS codes where each platform has its own single bit and None is 0.
 */
using UnityEngine;

/// <summary>
/// 设备OS类型
/// </summary>
[System.Reflection.ObfuscationAttribute(Exclude = true)]
public enum DeviceOSType
{
    None        = 0,
    iOS         = 0x0008,
    Android     = 0x0010,
    WindowsPhone= 0x0020,
}
