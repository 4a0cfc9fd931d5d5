/*
 * Ends a tutorial shown before a mission. A recall run only clears the tutorial state, calls
 * m_onEnd and destroys the object. A first run instead advances the profile's tutorialIndex, shows
 * the menu tutorial and, unless the connection is Local, sends the profile's guideFlag to the
 * server.
 */
using UnityEngine;
using SimpleJson;

public abstract class TutorialBeforeMission : TutorialBehaviour
{
	protected override void OnTutorialEnd()
	{
		if (m_isRecall) {
			Singleton<TutorialManager>.ins.SetTutorialState(false);
			if (m_onEnd != null) {
				m_onEnd();
			}
			Destroy(gameObject);
			return;
		}

		Singleton<TutorialManager>.ins.SetTutorialState(false);

		Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.tutorialIndex++;
		Singleton<MenuTutorial>.ins.Show();
		// Unity destroys the object only at the end of the frame, so the server request below
		// still runs.
		Destroy(gameObject);
        if (MonoSingleton<WWWConnect>.ins.State != E_ConnectionState.Local)
        {
            JsonObject msg = new JsonObject();
            msg.Add("guideFlag", Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.guideFlag);
            MonoSingleton<WWWConnect>.ins.Request(
                "area.playerHandler.setGuideFlag",
                msg,
                E_SignalType.OnPlayerChange,
                OnSetGuideFlag);
        }
	}
	
	protected virtual void OnSetGuideFlag(JsonObject data)
	{
        // The reply is only passed to the standard error handler; nothing else uses it.
        if (data.StandardErrorHandler()) return;
	}
}
