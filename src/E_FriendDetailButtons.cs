using System;

/// <summary>
/// 好友菜单详细的按钮显示类型
/// </summary>
[Flags]
public enum E_FriendDetailButtons
{
    /// <summary>
    /// Each button is a separate bit, so combine them with |; None shows no buttons.
    /// </summary>
    None = 0,         // 不显示按钮
    Delete = 1 << 0,  // 删除好友
    Alchemy = 1 << 1, // 炼成
    Reject = 1 << 2,  // 拒绝
    Accept = 1 << 3,  // 接受
    Apply = 1 << 4,   // 申请
    Greet = 1 << 5,   // 打招呼
}
