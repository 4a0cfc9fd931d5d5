/// <summary>
/// 点击状态类型
/// </summary>
public enum EClickStatus
{
	ClickProps = 0,		//	点击道具
	ClickGold = 1,		//	点击金币
	ClickPayMonth = 2,	//点击月卡
	ClickVIP = 3,		//	点击VIP
}
