/// <summary>
/// Shop entry kinds: an item is 0 and gold is 1.
/// </summary>
public enum E_ShopItemType
{
    Item = 0,
    Gold,
}
