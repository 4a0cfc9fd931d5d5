/*
 * Runs a scripted first battle as a coroutine. It plays progress animations, loads a stored battle
 * log from resources, patches its resources, foe placement, background and music, and starts it as
 * a tutorial battle. Each later stage shows a TutorialLib command through MenuCommonTutorial and
 * polls IsShown every frame until that command's callback unloads it, so the stages run strictly
 * in sequence. The shared local flag waiting carries completion from callbacks such as the skill
 * cut-in and the black-screen fade back into the wait loops. Progress numbers 1 to 12 and then 20
 * are reported in order through LogDMPTutorialCompleteAction.
 */
using System.Collections.Generic;
using UnityEngine;

public class BGB2_MaouBattle : TutorialBehaviour
{ 
    /// <summary>
    /// Every wait loop yields one frame at a time, so a menu that never hides or a flag that is
    /// never cleared stalls the tutorial at that point indefinitely.
    /// </summary>
    protected override System.Collections.IEnumerator GuideProcess()
    {
        MonoSingleton<AudioManager>.ins.StopBGM();
        bool waiting = true;
        // The return value is discarded; the call is made so that MonoSingleton<TutorialLib>.ins
        // can answer the Find lookups further down.
        MonoSingleton<TutorialLib>.GetInstance("Prefabs/TutorialEditor");

        // Progress animation 10 plays first, and step 1 is logged only after it hides; animation
        // 11 and step 2 follow the same pattern.
        Singleton<MenuProgressAnim>.ins.Play(10, null, true);
        while (Singleton<MenuProgressAnim>.ins.IsShown)
        {
            yield return null;
        }

        MonoSingleton<WWWConnect>.ins.LogDMPTutorialCompleteAction("tutorial", 0, 1, -1);

        Singleton<MenuProgressAnim>.ins.Play(11, null, true);
        while (Singleton<MenuProgressAnim>.ins.IsShown)
        {
            yield return null;
        }

        MonoSingleton<WWWConnect>.ins.LogDMPTutorialCompleteAction("tutorial", 0, 2, -1);

        // The battle is not generated here but replayed from a serialized BattleLog stored as a
        // TextAsset and decoded from protobuf bytes; if the resource is missing, the as-cast
        // leaves txt null and reading bytes throws.
        TextAsset txt = Resources.Load("Battle/battle_0") as TextAsset;
        var log = txt.bytes.FromProtoBuff<BattleLog>();

        // Two sprite names per player unit (indices 0 and 1) are collected, so a team of 5 units
        // yields 10 entries, and these replace whatever required-resource list the log already
        // carried.
        List<string> imageRequiredList = new List<string>();
        List<BattleUnit> team1 = log.m_init.Team1Units;
        foreach (BattleUnit unit in team1)
        {
            imageRequiredList.Add("Maid256/" + unit.GetSpriteName(0));
            imageRequiredList.Add("Maid256/" + unit.GetSpriteName(1));
        }
        log.m_requiredReses = imageRequiredList.ToArray();

        // The swap positions and foe placements are overwritten. Only foe 5 sets a texture offset,
        // scale and bar position; foes 6 and 7 set only a root position, at x 0 and 576 against
        // foe 5's 288.
        log.m_swapPosArray = new int[] { 1, 3 };
        log.m_foePRS = new BattleUnitPRS[]
		{
			new BattleUnitPRS()
			{
				id = 5, 
				m_rootPos = new float[] { 288, -43, 0},
				m_texturePos = new float[] { 0, -80, -0.1f},
				m_textureScl = new float[] { 440, 440, 1},
				m_barPos = new float[] { -70, -34, 0},
			}, 

			new BattleUnitPRS()
			{
				id = 6, 
				m_rootPos = new float[] { 0, 0, 0},
			}, 

			new BattleUnitPRS()
			{
				id = 7, 
				m_rootPos = new float[] { 576, 0, 0},
			}, 
		};


        // Background, music and the hidden item bar must be set before StartTutorialBattle,
        // because the log is handed over in that call.
        log.m_BGPath = "bg_14";
        log.m_BGM = "BGM_Boss";
        log.m_hideItemBar = true;
        BattleProxy.StartTutorialBattle(log, false, null);

        // The callback only unloads the overlay, and unloading is what turns IsShown false and
        // releases the loop below.
        var tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep0_1");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 1.5f);
        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        MonoSingleton<WWWConnect>.ins.LogDMPTutorialCompleteAction("tutorial", 0, 3, -1);

        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep0_2");

        // The drag demonstration pairs the texture at index 2 with the container that parents the
        // texture at index 0. The press and drag callbacks forward OnPress and OnDrag to the icon,
        // and completion drops it onto that container.
        var majouIcon = Singleton<MenuBattlePrepare>.ins.m_menuCtrl.m_myTextures[2].GetComponent<UIDragableMajou>();
        var majouContainer = Singleton<MenuBattlePrepare>.ins.m_menuCtrl.m_myTextures[0].cachedTransform.parent.GetComponent<UIMajouContainer>();
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            majouIcon.DropOnContainer(majouContainer);
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 
        (isPressed) => {
            majouIcon.gameObject.SendMessage("OnPress", isPressed, SendMessageOptions.DontRequireReceiver);
        }
        , ()=>
        {
            majouIcon.gameObject.SendMessage("OnDrag", Vector2.zero, SendMessageOptions.DontRequireReceiver);
        }, 0f);
        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        MonoSingleton<WWWConnect>.ins.LogDMPTutorialCompleteAction("tutorial", 0, 4, -1);

        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep0_3");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0f);
        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        MonoSingleton<WWWConnect>.ins.LogDMPTutorialCompleteAction("tutorial", 0, 5, -1);

        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep0_4");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            // Completing this step sends OnBattle to the prepare menu's controller; no other step
            // in this file sends it.
            Singleton<MenuBattlePrepare>.ins.m_menuCtrl.SendMessage("OnBattle", SendMessageOptions.DontRequireReceiver);
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0f);
        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        MonoSingleton<WWWConnect>.ins.LogDMPTutorialCompleteAction("tutorial", 0, 6, -1);

        // CurView is checked for null before m_paused is read, so the loop can start before any
        // battle view exists.
        while (BattleView.CurView == null || !BattleView.CurView.m_paused)
        {
            yield return null;
        }

        MonoSingleton<WWWConnect>.ins.LogDMPTutorialCompleteAction("tutorial", 0, 7, -1);

        // Input stays blocked for the rest of this coroutine; no call in this file unblocks it.
        Singleton<MenuBattle>.ins.BlockInput();
        Singleton<MenuBattle>.ins.SetSpeedUp(false);

        // waiting is re-armed here and cleared only by the UISkillImage completion callback. The
        // voice key doubles as the cut-in's asset name, giving "voice_4003_04".
        waiting = true;
        string voiceID = "4003_04";
        List<string> skillImage = new List<string>();
        MonoSingleton<AudioManager>.ins.PlayVOX(voiceID, 0.0f);
        // Each unit's configured spriteName is used here, not the GetSpriteName(0) and
        // GetSpriteName(1) names preloaded earlier.
        foreach (BattleUnit bu in team1)
        {
            skillImage.Add(bu.Conf.spriteName);
        }
        UISkillImage.Create(skillImage.ToArray(), Singleton<MenuBattle>.ins.m_menuCtrl.m_skillPanel.cachedTransform, "voice_" + voiceID,
            new Color(1, 1, 1, 0.3f), new Color(0.4f, 0.2f, 0.2f, 0), new Color(0.102f, 0.114f, 0.2f, 0), new PlayerDetails().Spells,
            () => { waiting = false; });

        while (waiting)
        {
            yield return null;
        }

        MonoSingleton<WWWConnect>.ins.LogDMPTutorialCompleteAction("tutorial", 0, 8, -1);

        // The battle is resumed by clearing m_paused, and the loop then waits for the battle to
        // set it true again before step 9 is logged.
        BattleView.CurView.m_paused = false;

        while (!BattleView.CurView.m_paused)
        {
            yield return null;
        }

        MonoSingleton<WWWConnect>.ins.LogDMPTutorialCompleteAction("tutorial", 0, 9, -1);

        yield return new WaitForSeconds(1);

        // Shaking starts together with the sound, the fade and the dialog, and it stops after one
        // second even if the dialog is still up; step 10 is logged only once the dialog itself
        // closes.
        BattleView.ShakeScreen(true);
        MonoSingleton<AudioManager>.ins.PlaySFX("SFX_Boss_7");
        Singleton<MenuLOMO>.ins.FadeIn(Color.black, 0.4f, null);
        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep0_12");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 1f);

        yield return new WaitForSeconds(1);
        BattleView.ShakeScreen(false);

        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        MonoSingleton<WWWConnect>.ins.LogDMPTutorialCompleteAction("tutorial", 0, 10, -1);

        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep0_11");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0f);
        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        MonoSingleton<WWWConnect>.ins.LogDMPTutorialCompleteAction("tutorial", 0, 11, -1);
        // Two cycles follow: flash, wait 0.8 s, play the sound, switch every active unit among the
        // first five grid children to form 1, and wait 2 s; then the same again with form 0.
        // Inactive slots are skipped, but GetChild(i) needs at least five children.
        BattleView.ScreenFlash();

        yield return new WaitForSeconds(0.8f);
        MonoSingleton<AudioManager>.ins.PlaySFX("SFX_Boss_8", 0f, null, false);
        var grid = Singleton<MenuBattle>.ins.m_menuCtrl.m_myUnitsGrid.transform;

        for(int i = 0; i < 5; i++)
        {
            var trans = grid.GetChild(i);
            if (trans.gameObject.activeInHierarchy)
            {
                trans.GetComponent<UIBattleUnit>().ChangeForm(1);
            }
        }

        yield return new WaitForSeconds(2f);
        BattleView.ScreenFlash();
        yield return new WaitForSeconds(0.8f);
        MonoSingleton<AudioManager>.ins.PlaySFX("SFX_Boss_8", 0f, null, false);


        for (int i = 0; i < 5; i++)
        {
            var trans = grid.GetChild(i);
            if (trans.gameObject.activeInHierarchy)
            {
                trans.GetComponent<UIBattleUnit>().ChangeForm(0);
            }
        }

        yield return new WaitForSeconds(2f);

        waiting = true;
        // Teardown runs inside the fade-in callback, so the battle object and both battle menus
        // are destroyed behind the black screen; waiting is cleared before FadeOut is requested.
        Singleton<MenuBlackScreen>.ins.FadeIn(Color.black, () =>
        {
            Object.Destroy(BattleManager.ins.gameObject);
            Singleton<MenuBattle>.ins.Unload();
            Singleton<MenuBattlePrepare>.ins.Unload();
            waiting = false;
            Singleton<MenuBlackScreen>.ins.FadeOut();
        });
        while (waiting)
        {
            yield return null;
        }

        MonoSingleton<WWWConnect>.ins.LogDMPTutorialCompleteAction("tutorial", 0, 12, -1);

        Singleton<MenuLOMO>.ins.Unload();
        // Only Android and iOS pass a per-platform app-id key to DoTapjoy; any other OS type skips
        // the call.
        var os = SingletonProvider<Global>.Instance.GetDeviceOSType();
        if (os == DeviceOSType.Android)
        {
            TapjoyManager.DoTapjoy("TAPJOY_ANDROID_APP_ID");
        }
        else if (os == DeviceOSType.iOS)
        {
            TapjoyManager.DoTapjoy("TAPJOY_IOS_APP_ID");
        }

        // After animation 12 and step 20, OnTutorialEnd runs only inside the final fade callback,
        // after FadeOut is requested. The coroutine returns without waiting for that callback.
        Singleton<MenuProgressAnim>.ins.Play(12, null, true);
        while (Singleton<MenuProgressAnim>.ins.IsShown)
        {
            yield return null;
        }

        MonoSingleton<WWWConnect>.ins.LogDMPTutorialCompleteAction("tutorial", 0, 20, -1);
        Singleton<MenuBlackScreen>.ins.FadeIn(Color.black, ()=>
        {
            Singleton<MenuBlackScreen>.ins.FadeOut();
            OnTutorialEnd();
        });

    }
}
