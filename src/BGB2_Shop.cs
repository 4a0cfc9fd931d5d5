/*
 * Walks a new player through the shop. Two plot dialogues play, then a scripted path leads from
 * the lobby through the gacha menu into the store, a purchase-success message appears, and a
 * closing dialogue and a reward screen follow. Each TutorialLib step opens MenuCommonTutorial, its
 * callback performs the menu action being taught, and the coroutine polls IsShown until the
 * callback unloads the overlay. RecallProcess replays dialogues 12, 13 and 14 without touching any
 * menus. Both paths restart the lobby music and call OnTutorialEnd, but only GuideProcess logs
 * completion.
 */
using System.Collections;
using UnityEngine;

public class BGB2_Shop : TutorialBeforeMission
{
    protected override IEnumerator GuideProcess()
    {
        MonoSingleton<AudioManager>.ins.StopBGM();

        MonoSingleton<TutorialLib>.GetInstance("Prefabs/TutorialEditor");

        bool waiting = true;
        TutorialCommand tuCommand = null;

        waiting = true;
        // Each plot dialogue clears waiting in its callback. waiting must be set to true again
        // before every Show, or the following loop would fall through at once.
        SingletonProvider<PlotDialogueBeginnerGuide>.Instance.Show(12, () =>
        {
            waiting = false;
        });
        while (waiting)
        {
            yield return null;
        }

        waiting = true;
        SingletonProvider<PlotDialogueBeginnerGuide>.Instance.Show(13, () =>
        {
            waiting = false;
        });
        while (waiting)
        {
            yield return null;
        }

        Singleton<MenuLobby>.ins.Show();

        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep14_0");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            // The lobby controller receives OnGacha as if the player had tapped it; the next step
            // then replaces the gacha menu with the store.
            Singleton<MenuLobby>.ins.m_menuCtrl.SendMessage("OnGacha", SendMessageOptions.DontRequireReceiver);

            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0f);
        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep14_1");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            // The store is shown before the gacha menu is unloaded, and both happen in the same
            // callback.
            Singleton<MenuStore>.ins.Show(null);
            Singleton<MenuGacha>.ins.Unload();
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0.5f);
        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep14_2");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            // Store item 0 is pressed through the tutorial-only hook. The next step shows the
            // STORE_BuySuccessItem text itself through MenuMessageBox.
            Singleton<MenuStore>.ins.m_menuCtrl.OnItemPressTutorial(0);
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0f);
        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep14_3");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("STORE_BuySuccessItem"), string.Empty, UIWidget.Pivot.Center, null, 0);
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0f);
        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep14_4");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            // This callback closes the message box, the store and the overlay together, after
            // which OnSubBack is sent to the lobby controller.
            Singleton<MenuMessageBox>.ins.Unload();
            Singleton<MenuStore>.ins.Unload();
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0f);
        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        Singleton<MenuLobby>.ins.m_menuCtrl.SendMessage("OnSubBack", SendMessageOptions.DontRequireReceiver);

        waiting = true;
        SingletonProvider<PlotDialogueBeginnerGuide>.Instance.Show(14, () =>
        {
            waiting = false;
        });
        while (waiting)
        {
            yield return null;
        }

        // One extra frame passes before MenuMissionResult shows the shared CommonReward, and the
        // loop then waits until that screen hides.
        yield return null;
        Singleton<MenuMissionResult>.ins.Show(BeginnerGuideManager.CommonReward,null);
        while(Singleton<MenuMissionResult>.ins.IsShown)
        {
            yield return null;
        }

        MonoSingleton<AudioManager>.ins.PlayBGM("BGM_LobbyExplore");

        // The log call uses step 7 with both sub-values set to -1.
        MonoSingleton<WWWConnect>.ins.LogDMPTutorialCompleteAction("tutorial", 7, -1, -1);

        OnTutorialEnd();
    }

    /// <summary>
    /// The replay path runs the same three dialogues in the same order, without the menu
    /// walkthrough, the reward screen or the completion log.
    /// </summary>
    protected override IEnumerator RecallProcess()
    {
        MonoSingleton<AudioManager>.ins.StopBGM();

        bool waiting = true;

        waiting = true;
        SingletonProvider<PlotDialogueBeginnerGuide>.Instance.Show(12, () =>
        {
            waiting = false;
        });
        while (waiting)
        {
            yield return null;
        }

        waiting = true;
        SingletonProvider<PlotDialogueBeginnerGuide>.Instance.Show(13, () =>
        {
            waiting = false;
        });
        while (waiting)
        {
            yield return null;
        }

        waiting = true;
        SingletonProvider<PlotDialogueBeginnerGuide>.Instance.Show(14, () =>
        {
            waiting = false;
        });
        while (waiting)
        {
            yield return null;
        }

        MonoSingleton<AudioManager>.ins.PlayBGM("BGM_LobbyExplore");

        OnTutorialEnd();
    }
}
