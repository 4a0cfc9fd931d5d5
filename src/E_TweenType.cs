using System;

[Flags]
public enum E_TweenType
{

    /// <summary>
    /// Each member is a distinct bit, so several tween channels can combine with |.
    /// </summary>
    Position = 1 << 0,  // 位置
    Rotation = 1 << 1,  // 旋转
    Scale = 1 << 2,     // 大小
    Color = 1 << 3,     // 颜色
    Alpha = 1 << 4,     // 透明度
}
