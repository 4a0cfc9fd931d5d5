/// <summary>
/// Horizontal alignment options: left is 0, center is 1 and right is 2.
/// </summary>
public enum E_HorizontalAlign
{
    Left = 0,
    Center,
    Right,
}
