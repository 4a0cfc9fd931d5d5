/// <summary>
/// VIP levels whose daily store limits have their own column in ShopConfigure.
/// </summary>
public enum EBuyVIPlevel
{
	VIP0 = 0,
	VIP1,
	VIP2,
	VIP3,
	VIP4,
	VIP5,
	VIP6,
	VIP7,
	VIP8,
	VIP9,
	VIP10,
}
