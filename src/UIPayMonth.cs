using UnityEngine;

/// <summary>
/// The store's month card tab: whether the player holds a month card, and its days left.
/// </summary>
public class UIPayMonth : MonoBehaviour
{
	public UILabel m_labMonthly;

	public void InitPayMonth()
	{
		ProfileInfo profile = PlayerInfoManager.ins.LocalPlayer.profile;
		if (profile.IsMonthlyPlayer)
		{
			m_labMonthly.text = string.Format(Localization.instance.Get("STORE_MonthlyLeft"), profile.MonthlyCountdown.Days);
		}
		else
		{
			m_labMonthly.text = Localization.instance.Get("STORE_MonthlyNone");
		}
	}
}
