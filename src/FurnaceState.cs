/// <summary>
/// 炼金工坊的状态
/// </summary>
public enum FurnaceState
{
	/// <summary>
	/// Same values as AlchemyPotState: -1 invalid, 0 idle, 1 forging.
	/// </summary>
	None			= -1, //无效
	Idle = 0, //无锻造中
	Metallurge = 1 //锻造中
}
