/*
 * Menu tests open system prompts and modal menus through their singleton instances. They press
 * buttons with typed "send" commands and read the "screen" dump that Player.Run returns. Modal
 * menus in one layer form a stack: each menu's depth is read from its controller's local z, and
 * closing one moves the rest up. A send that reaches its menu returns an empty string. A send
 * aimed at a menu lying under another modal menu returns a message naming ModalCollider.
 */
using UnityEngine;
using Xunit;

// The menu framework and the system prompts (jobs-ui J16), driven by the typed commands.
public class MenuTests
{
    public MenuTests()
    {
        // xUnit builds a new instance for each test, so every test starts from a freshly booted
        // game.
        GameRun.Boot();
        MenuLogin.ins.Unload(); // the start state shows the login menu; these tests begin with none
    }

    /// <summary>
    /// In these tests the first modal menu of the System layer reads -4100 and the first of the Top
    /// layer -2100. Tip and wheel, opened without a layer, read -100 and -200 for places one and
    /// two.
    /// </summary>
    private static float Z(IMenuInterface menu)
    {
        return menu.Controller.transform.localPosition.z;
    }

    [Fact]
    public void MessageBoxOkCallsBackAndCloses()
    {
        bool called = false;
        MenuMessageBox.ins.Show("Hello", "Title", UIWidget.Pivot.Center, () => called = true);
        // The screen dump is read one frame after Show.
        Player.Frames(1);
        Assert.Contains("MenuMessageBox\n  m_lbTitle: Title\n  m_lbText: Hello", Player.Run("screen"));
        // The empty reply shows the OK press reached the box, which runs the callback and hides
        // itself.
        Assert.Equal("", Player.Run("send MenuMessageBox OnOK"));
        Assert.True(called);
        Assert.False(MenuMessageBox.ins.IsShown);
    }

    [Fact]
    public void MessageBoxCancelOnlyWithFlagCallback()
    {
        bool? answer = null;
        // A callback taking a bool brings up the Cancel button, and Cancel reports false through
        // it.
        MenuMessageBox.ins.Show("Sure?", "", ok => answer = ok);
        UIMenuMessageBox ctrl = (UIMenuMessageBox)MenuMessageBox.ins.Controller;
        Assert.True(ctrl.m_btnCancel.activeSelf);
        Player.Run("send MenuMessageBox OnCancel");
        Assert.False(answer);
        // The plain-callback overload hides Cancel on the same controller, even with a null
        // callback.
        MenuMessageBox.ins.Show("Note", "", UIWidget.Pivot.Center, null);
        Assert.False(ctrl.m_btnCancel.activeSelf);
        Player.Run("send MenuMessageBox OnOK");
    }

    [Fact]
    public void LowerPriorityMessageDroppedWhileShown()
    {
        MenuMessageBox.ins.Show("first", "", UIWidget.Pivot.Center, null, 5);
        // Priority 0 is below the shown 5, so this message is dropped. An equal priority replaces
        // the text, and once the box is closed priority 0 shows.
        MenuMessageBox.ins.Show("lower", "", UIWidget.Pivot.Center, null, 0);
        Assert.Contains("m_lbText: first", Player.Run("screen"));
        MenuMessageBox.ins.Show("same", "", UIWidget.Pivot.Center, null, 5);
        Assert.Contains("m_lbText: same", Player.Run("screen"));
        Player.Run("send MenuMessageBox OnOK");
        MenuMessageBox.ins.Show("after", "", UIWidget.Pivot.Center, null, 0);
        Assert.Contains("m_lbText: after", Player.Run("screen"));
        Player.Run("send MenuMessageBox OnOK");
    }

    [Fact]
    public void ModalMenusStackByLayerAndCloseUp()
    {
        MenuMessageBox.ins.Show("system", "", UIWidget.Pivot.Center, null);
        MenuCommonTip.ins.Show("tip", null, null);
        MenuPopupWheel.ins.Show(new[] { "a" }, "a", null);
        Assert.Equal(-4100, Z(MenuMessageBox.ins));
        Assert.Equal(-100, Z(MenuCommonTip.ins));
        Assert.Equal(-200, Z(MenuPopupWheel.ins));
        Assert.StartsWith("MenuMessageBox\n", Player.Run("screen"));
        MenuCommonTip.ins.Hide();
        // Hiding the tip moves the wheel into the first place, from -200 to -100.
        Assert.Equal(-100, Z(MenuPopupWheel.ins));
        Player.Run("send MenuMessageBox OnOK");
        MenuMessageBox.ins.Show("top", "", UIWidget.Pivot.Center, null, 0, E_ModalLayer.Top);
        Assert.Equal(-2100, Z(MenuMessageBox.ins));
        Player.Run("send MenuMessageBox OnOK");
        MenuPopupWheel.ins.Unload();
    }

    [Fact]
    public void AtMostTwentyModalMenusInALayer()
    {
        // Twenty modal loads fill the Top layer, and the twenty-first returns null. The System
        // layer still accepts one, and UnloadAllMenus removes them all.
        for (int i = 0; i < 20; i++)
            Assert.NotNull(MenuManager.ins.LoadMenu("MenuCommonTip", true, E_ModalLayer.Top));
        Assert.Null(MenuManager.ins.LoadMenu("MenuCommonTip", true, E_ModalLayer.Top));
        Assert.NotNull(MenuManager.ins.LoadMenu("MenuCommonTip", true, E_ModalLayer.System));
        MenuManager.ins.UnloadAllMenus();
    }

    [Fact]
    public void ModalColliderBlocksMenusBelowTheTopOne()
    {
        bool tipOk = false;
        string picked = null;
        MenuCommonTip.ins.Show("tip", () => tipOk = true, null);
        MenuPopupWheel.ins.Show(new[] { "a", "b" }, "b", s => picked = s);
        // The wheel, opened last, covers the tip, so the tip's OK is refused and its callback does
        // not run.
        Assert.StartsWith("MenuCommonTip is covered by ModalCollider", Player.Run("send MenuCommonTip OnOK"));
        Assert.False(tipOk);
        Assert.Equal("", Player.Run("send MenuPopupWheel OnOK"));
        Assert.Equal("b", picked);
        // Once the wheel's OK closes it, the tip is on top and the same send goes through.
        Assert.Equal("", Player.Run("send MenuCommonTip OnOK"));
        Assert.True(tipOk);
    }

    [Fact]
    public void ConnectingOverlayShownUntilEveryShowIsHidden()
    {
        // Show and Hide are counted, so two Shows need two Hides. An extra Hide at zero changes
        // nothing, and the next Show brings the overlay back.
        MenuConnecting.ins.Show();
        MenuConnecting.ins.Show();
        Assert.Equal(-2100, Z(MenuConnecting.ins));
        MenuConnecting.ins.Hide();
        Assert.True(MenuConnecting.ins.IsShown);
        MenuConnecting.ins.Hide();
        Assert.False(MenuConnecting.ins.IsShown);
        MenuConnecting.ins.Hide();
        MenuConnecting.ins.Show();
        Assert.True(MenuConnecting.ins.IsShown);
        MenuConnecting.ins.Unload();
    }

    [Fact]
    public void BlackScreenFadesInThenOutAndHides()
    {
        bool faded = false;
        MenuBlackScreen.ins.FadeIn(Color.black, () => faded = true);
        UISprite black = ((UIMenuBlackScreen)MenuBlackScreen.ins.Controller).m_sprBlack;
        // After 15 frames alpha lies between 0.3 and 0.7 and the callback has not run. By frame 35
        // the sprite is opaque and the callback has run.
        Player.Frames(15);
        Assert.False(faded);
        Assert.InRange(black.alpha, 0.3f, 0.7f);
        Player.Frames(20);
        Assert.True(faded);
        Assert.Equal(1f, black.alpha);
        MenuBlackScreen.ins.FadeOut();
        Player.Frames(35);
        Assert.Equal(0f, black.alpha);
        Assert.False(MenuBlackScreen.ins.IsShown);
    }

    [Fact]
    public void LomoFadesOverTheTopLayerWithoutBlocking()
    {
        bool faded = false;
        MenuLOMO.ins.FadeIn(Color.white, 0.5f, () => faded = true);
        Assert.Equal(-2000, Z(MenuLOMO.ins));
        Player.Frames(20);
        Assert.True(faded);
        MenuLOMO.ins.FadeOut();
        Player.Frames(5);
        faded = false;
        // A fade-in started five frames into a fade-out still completes, calls back and leaves the
        // menu shown.
        MenuLOMO.ins.FadeIn(Color.white, 0.5f, () => faded = true);
        Player.Frames(35);
        Assert.True(faded);
        Assert.True(MenuLOMO.ins.IsShown);
        MenuLOMO.ins.FadeOut();
        Player.Frames(35);
        Assert.False(MenuLOMO.ins.IsShown);
    }

    [Fact]
    public void DynamicMessageLoadsItsPrefabAndOkCloses()
    {
        // The named prefab loads asynchronously under m_dynUIRoot, so the test waits until the
        // root has a child.
        MenuDynamicMessage.ins.Show("GachaBanner_Normal");
        Transform root = MenuDynamicMessage.ins.m_menuCtrl.m_dynUIRoot;
        GameRun.Until(() => root.childCount > 0);
        Assert.Equal("GachaBanner_Normal", root.GetChild(0).name);
        Player.Run("send MenuDynamicMessage OnOK");
        Assert.False(MenuDynamicMessage.ins.IsShown);
    }

    [Fact]
    public void PopupWheelTurnsAndReportsThePick()
    {
        string picked = null;
        MenuPopupWheel.ins.Show(new[] { "s1", "s2", "s3" }, "s2", s => picked = s);
        Assert.Contains("m_lbItem: s2", Player.Run("screen"));
        // Starting on s2, two OnNext presses move to s3 and then wrap to s1, which OnOK reports.
        Player.Run("send MenuPopupWheel OnNext");
        Player.Run("send MenuPopupWheel OnNext");
        Player.Run("send MenuPopupWheel OnOK");
        Assert.Equal("s1", picked);
    }
}
