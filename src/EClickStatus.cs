/// <summary>
/// 点击状态类型
/// </summary>
public enum EClickStatus
{
	/// <summary>
	/// Numbering starts at 1; 0 is not a member.
	/// </summary>
	ClickProps = 1,		//	点击道具
	ClickGold = 2,		//	点击金币
	ClickPayMonth = 3,	//点击月卡
	ClickVIP = 4,		//	点击VIP
}
