public enum SpriteOrTexture
{
    /// <summary>
    /// None is 0.
    /// </summary>
    None = 0,
    Sprite = 1,
    Texture = 2,
}
