/// <summary>
/// Vertical alignment options: top is 0, center is 1 and bottom is 2.
/// </summary>
public enum E_VerticalAlign
{
    Top = 0,
    Center,
    Bottom,
}
