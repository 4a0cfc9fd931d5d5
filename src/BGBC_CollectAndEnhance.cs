/// <summary>
/// 模拟大厅内一次传送和一次强化；（从【银座】传送、返回后再回到【主屋】，玩家点击记忆栏的档案夹强化）
/// ◆参考：BG#19.xlsx
/// </summary>
public class BGBC_CollectAndEnhance : TutorialInClient 
{ 
    /// <summary>
    /// Runs eleven overlay steps, ep29_1 to ep29_11, in order. Every callback unloads
    /// MenuCommonTutorial, and the loop after it polls IsShown, so a step begins only after the
    /// previous one is dismissed. The callbacks of steps 3, 7, 8 and 10 also open or close
    /// MenuCarriage and MenuMaidEnhance.
    /// </summary>
    protected override System.Collections.IEnumerator GuideProcess()
    {
        MonoSingleton<TutorialLib>.GetInstance("Prefabs/TutorialEditor");

        // s_current is static and may be null; the label refresh is then skipped.
        if (UILobbyTip.s_current != null)
        {
            UILobbyTip.s_current.UpdateLabel();
        }

        // step1.
        var tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep29_1");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, 
        ()=>
        {
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0.3f);

        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        // step2.ep29_2
        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep29_2");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0);
        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        // step3.ep29_3 点击【主屋】的按钮显示传送银盘“menuCarriage”界面
        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep29_3");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            Singleton<MenuCarriage>.ins.Show();
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0);

        // Unlike the other steps, this wait also requires MenuCarriage.IsShown, so ep29_4 does not
        // start before the carriage menu is visible; if Show never makes it visible, the loop
        // never ends.
        while (Singleton<MenuCommonTutorial>.ins.IsShown || !Singleton<MenuCarriage>.ins.IsShown)
        {
            yield return null;
        }

        // step4.ep29_4 四个城市路线图标上方显示文本ep29_4
        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep29_4");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0);
        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        // step5.ep29_5 【主屋】图标底部半部分显示文本ep29_5
        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep29_5");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0);
        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        // step6.ep29_6 只显示文本ep29_6
        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep29_6");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0);
        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        // step7.ep29_7 点击后点击任意水晶宝珠的文本框后关闭“menuCarriage” 并回到“主屋”显示文本ep29_7
        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep29_7");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            // hide this menu
            Singleton<MenuCarriage>.ins.Unload();
            // MenuCarriage, opened in step 3, stays up through steps 4 to 6 and is closed only by
            // this callback.
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0);

        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        // step8.ep29_8 经过三个场景切换后响应ep29_8
        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep29_8");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, ()=>
        {
            // MenuMaidEnhance is opened here, stays up for step 9, and is closed only by step 10's
            // callback.
            Singleton<MenuMaidEnhance>.ins.Show();
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0);
        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        // step9.ep29_9 进入强化界面
        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep29_9");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0);

        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        // step10.ep29_10 点击【强化】按钮再回到”menuMaidEnhance“
        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep29_10");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, () =>
        {
            // After this callback, step 11 runs with neither the carriage nor the enhance menu
            // opened by this file.
            Singleton<MenuMaidEnhance>.ins.Unload();
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0);

        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        // step11.ep29_11 上方文本框显示“删除吞噬”，下方文本框显示“熟练度解放”和“点亮”文本
        tuCommand = MonoSingleton<TutorialLib>.ins.Find("ep29_11");
        Singleton<MenuCommonTutorial>.ins.Show(tuCommand, ()=>
        {
            Singleton<MenuCommonTutorial>.ins.Unload();
        }, 0);

        while (Singleton<MenuCommonTutorial>.ins.IsShown)
        {
            yield return null;
        }

        // Reached only after all eleven overlays have been dismissed in order.
        OnTutorialEnd();
    }

}
