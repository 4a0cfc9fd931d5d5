public enum SpriteDirection
{
    /// <summary>
    /// Values 0 to 3 map to 1, 2, 4 and 8 directions.
    /// </summary>
    OneDirection = 0,          // 1 direction only.
    TwoDirection = 1,          // 2 direction only.
    FourDirection = 2,         // 4 direction only.
    EightDirection = 3,        // 8 direction enabled.
}
