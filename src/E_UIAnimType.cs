public enum E_UIAnimType
{
    /// <summary>
    /// Numbering starts at 1.
    /// </summary>
    Tween = 1,          // iTween动画

    Set = 2,            // 设定值

    Empty = 3,          // 空白

    PlaySFX = 4,        // 播放游戏效果音

    AddParticle = 5,    // 播放粒子

    SubAnim = 6,        // 子动画
    SubAnimGroup = 7,   // 子动画组

    EnableBehaviour = 8, // 触发组件

    PlayBGM = 9,        // 播放背景音乐

    PlayVOX = 10,       // 播放语音
}
