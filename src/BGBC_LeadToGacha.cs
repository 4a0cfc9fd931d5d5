/*
 * Shows two steps. The first callback opens MenuTutorial before unloading the overlay, the second
 * only unloads it, and after OnTutorialEnd the MenuTutorial controller is sent OnEnter.
 */
using UnityEngine;

/// <summary>
/// 新手流程导学-模拟玩家跳转到抽卡
/// ◆参考：BG#19.xlsx
/// </summary>
public class BGBC_LeadToGacha : TutorialInClient 
{ 
    protected override System.Collections.IEnumerator GuideProcess()
    {
        MonoSingleton<TutorialLib>.GetInstance("Prefabs/TutorialEditor");

        // ◆step1.体力成功恢复，提示点击【记忆栏按钮】动画
        var tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep5_1");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, 
        () => 
        {
            // 显示【记忆栏】窗口
            Singleton<MenuTutorial>.ins.Show();
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0.5f);

        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        // ◆step2.提示点击左上角【抽卡按钮】
        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep5_2");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0.5f);

        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        OnTutorialEnd();
        // OnEnter is sent after OnTutorialEnd, so it acts once the tutorial has been closed out;
        // it relies on the MenuTutorial opened in step 1 still being present.
        Singleton<MenuTutorial>.ins.m_menuCtrl.SendMessage("OnEnter", SendMessageOptions.DontRequireReceiver);
    }
}
