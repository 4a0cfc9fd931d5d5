/*
 * Opens in two steps. Show only requests the boss list and keeps onClose; OpenAssistBoss, called
 * from the list reply, displays the menu and hands onClose to its controller.
 */
using System;

public class MenuAssistBoss : MenuBase<MenuAssistBoss>
{
	public UIMenuAssistBoss m_menuCtrl;
	private System.Action m_onClose;

	public void Show(System.Action onClose)
	{
		Singleton<PlayerInfoManager>.ins.AssistBossData.MsgAssistBossList();
		m_onClose = onClose;
	}

	public void OpenAssistBoss()
	{
		base.Show(true);
		m_menuCtrl = Controller as UIMenuAssistBoss;
		m_menuCtrl.Initialize(m_onClose);
	}

}
