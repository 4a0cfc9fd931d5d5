/// <summary>
/// Which list the store shows: none (month card or VIP tab), the props or the gold packs.
/// </summary>
public enum EMoneyState : byte
{
	_none = 0,
	_props,
	_money,
}
