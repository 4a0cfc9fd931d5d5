using UnityEngine;

/// <summary>
/// The store's VIP tab: the player's VIP level and the recharged gold against the next level's.
/// </summary>
public class UIVIP : MonoBehaviour
{
	public UILabel m_labVIP;

	public void InitVIP()
	{
		ProfileInfo profile = PlayerInfoManager.ins.LocalPlayer.profile;
		m_labVIP.text = string.Format(Localization.instance.Get("STORE_VIPLevel"), profile.vipLv, profile.vipExp, profile.VipLVExp);
	}
}
