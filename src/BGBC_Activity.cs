/*
 * Guides the player to the activities. After showing the main-level window, it opens the activity
 * banner through the world map controller, clicks the first banner if one exists, and then shows a
 * closing message. Each step waits on MenuCommonTutorial.IsShown, which that step's callback turns
 * false by unloading the overlay.
 */
using UnityEngine;

/// <summary>
/// 主线关卡通关后-全部活动的总引导
/// ◆参考：BG#19.xlsx
/// </summary>
public class BGBC_Activity : TutorialInClient 
{ 
    protected override System.Collections.IEnumerator GuideProcess()
    {
        MonoSingleton<TutorialLib>.GetInstance("Prefabs/TutorialEditor");

        // mwm is captured once for ShowLevel; the step-2 callback fetches m_menuWorldMap again
        // instead of using it.
        var mwm = Singleton<MenuWorldMap>.ins.m_menuWorldMap;

        // 显示主线关卡窗口
        mwm.ShowLevel();

        // # ep27_4:滑动切换活动窗口进行点击活动图标或点击右侧翻页按钮
        var tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep27_4");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, 
        () => 
        {
            //OnClick to open banner
            Singleton<MenuWorldMap>.ins.Controller.SendMessage("BtnActivity", SendMessageOptions.DontRequireReceiver);
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 
        0.5f);

        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        // step2.点击翻页按钮切换到第一张活动-常设活动。
        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep27_5");
        // Assigned inside the callback. When GetActivityBanner(0) returns null, no click is sent,
        // but the overlay still unloads, so the tutorial carries on.
        Transform firstActivityTrans = null;
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, 
        () => 
        {
            firstActivityTrans = Singleton<MenuWorldMap>.ins.m_menuWorldMap.GetActivityBanner(0);
            if (firstActivityTrans != null)
            {
                firstActivityTrans.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 
        1.5f);

        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        // step3.ep27_6 :恭喜您完成第一个活动
        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep27_6");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, 
        ()=>
        {
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0);

        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        OnTutorialEnd();
    }
}
