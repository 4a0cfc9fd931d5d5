/// <summary>
/// 玩家当前状态
/// </summary>
public enum E_PlayerStage
{
	/// <summary>
	/// Stage codes are the server's numbers, with gaps at 7003 and 7005 to 7008.
	/// </summary>
	Login = 7001,				// 登录
	CreatePlayer = 7002,		// 创建角色
	Lobby = 7004,				// 大厅
	GuideNotCompleted = 7009,	// 新手引导未完成即中断(仅Memory Cache, DB中存储的是7004)
}
