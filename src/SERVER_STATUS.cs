/// <summary>
/// 服务器状态
/// </summary>
public enum SERVER_STATUS
{
	/// <summary>
	/// NONE is 0 and LATEST is 1.
	/// </summary>
	NONE = 0,	//无过
	LATEST = 1	//最新版已发布
}
