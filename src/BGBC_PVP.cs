/*
 * Runs four ordered overlay steps for the PVP screen. Only the first callback does more than close
 * the overlay: it sends ClickChip with argument 0 to the MenuPVP controller. The other three
 * callbacks just unload MenuCommonTutorial, and each IsShown loop waits for that before the next
 * Find.
 */
using UnityEngine;

/// <summary>
/// 竞技场页面的导学
/// ◆参考：BG#19.xlsx
/// 1.提示玩家点击【拳击手套】标志（对应MenuPVP界面），进入【枝网塔】（对应MenuCentralTower界面）
/// 2.提示玩家选择防守阵型（对应MenuCentralTower界面）
/// 3.提示玩家开始战斗（对应MenuCentralTower.OnBattle）
/// </summary>
public class BGBC_PVP : TutorialInClient 
{ 
    protected override System.Collections.IEnumerator GuideProcess()
    {
        MonoSingleton<TutorialLib>.GetInstance("Prefabs/TutorialEditor");

        // ◆step1.提示玩家点击【拳击手套】标志（对应MenuPVP界面），进入【枝网塔】（对应MenuCentralTower界面）
        var tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep19_1");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, 
        () =>
        {
            // ClickChip receives 0 as its message argument; with DontRequireReceiver, a controller
            // that lacks the method lets the step continue silently.
            Singleton<MenuPVP>.ins.m_menuCtrl.SendMessage("ClickChip", 0, SendMessageOptions.DontRequireReceiver);
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 
        0.5f);

        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        // ◆step2.提示玩家选择防守阵型（对应MenuCentralTower界面）
        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep19_2");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0);
        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        // ◆step3.提示玩家开始战斗（对应MenuCentralTower.OnBattle）
        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep19_3");
        // Steps 3 and 4 have identical callbacks and delays and differ only in the command that is
        // looked up.
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0);
        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        // ◆step4.提示玩家开始战斗（对应MenuCentralTower.OnEntry）
        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep19_4");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0);
        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        // Called only after the ep19_4 overlay has been unloaded.
        OnTutorialEnd();
    }

}
