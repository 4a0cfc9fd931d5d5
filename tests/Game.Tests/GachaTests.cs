/*
 * Tests the gacha menu in two ways. One test drives a logged-in child process; the constructor
 * boots the game in this process for the others. Those use OpenLocal to enter local mode, edit the
 * local profile and read the printed screen. Dispose undoes SetDay's time offset, setting it to
 * the machine's base UTC offset, and unloads every menu so the next test starts with none open.
 */
using System;
using UnityEngine;
using Xunit;

// Gacha (jobs-ui J5): draws from the start command, logged in; the page and roster rules in local mode.
public class GachaTests : IDisposable
{
    public GachaTests()
    {
        GameRun.Boot();
    }

    public void Dispose()
    {
        ServerTime.SetTimeOffset((int)TimeZoneInfo.Local.BaseUtcOffset.TotalSeconds);
        MenuManager.ins.UnloadAllMenus();
    }

    // A local-mode player (nothing is sent) with these points, on the gacha's given page; menus shown before close.
    private static PlayerInfo OpenLocal(int page, int tickets, int gold, int fp, int maids = 0, int lastMystery = 1)
    {
        // Clears the menus and runs a frame so nothing from an earlier call stays on screen.
        MenuManager.ins.UnloadAllMenus();
        Player.Frames(1);
        MenuLogin.EnterLocalMode();
        PlayerInfo player = PlayerInfoManager.ins.LocalPlayer;
        player.profile.gachaticket = tickets;
        player.profile.gold = gold;
        player.profile.FP = fp;
        player.profile.lastMysteryGachaTime = lastMystery;
        // Only the array's length is set; it fills roster slots for the full-bag checks.
        player.maids = new MaidInfo[maids];
        MenuGacha.ins.Show(null);
        // The page is appended to the handler name, so page 2 sends SelectPage2.
        Player.Run("send MenuGacha SelectPage" + page);
        Player.Frames(1);
        return player;
    }

    private static void SetDay(DayOfWeek day)
    {
        ServerTime.SetTimeOffset(0);
        DateTime now = ServerTime.Now;
        // Moves to noon of the next given weekday, or of today if it matches. From Thursday (4) to
        // Monday (1), (1 - 4 + 7) % 7 = 4 days ahead, and the offset is the seconds from now to
        // then.
        ServerTime.SetTimeOffset((int)(now.Date.AddDays(((int)day - (int)now.DayOfWeek + 7) % 7).AddHours(12) - now).TotalSeconds);
    }

    [Fact]
    public void SingleAndTenDrawAddMaidsThenTheDrawIsRefused()
    {
        using (var run = new GameRun().Start())
        {
            run.LogIn("alice").CloseAnnouncement().Send("send MenuLobby OnGacha").Send("send MenuGacha PickButtonLeft");
            Assert.Contains("m_lbTitle: 1 new maid(s) joined", run.Shows("MenuGetMaid"));
            run.Send("send MenuGachaAnim OnNext").Send("frames 40").Send("send MenuGetMaid OnExit").Send("send MenuGacha PickButtonRight");
            // The ten-draw adds 11 maids and uses the last tickets. 13 on the server means one
            // maid before both draws.
            string screen = run.Shows("11 new maid(s)");
            Assert.Contains("m_lbTitle: 11 new maid(s) joined", screen);
            Assert.Contains("TicketPointCount: 0", screen);
            Assert.Equal(13, run.Server.Players["alice"].Maids.Count);

            // One OnNext per drawn maid steps through the animation.
            for (int i = 0; i < 11; i++) run.Send("send MenuGachaAnim OnNext");
            run.Send("frames 40").Send("send MenuGetMaid OnExit").Send("send MenuGacha PickButtonLeft");
            // With no tickets left, a single draw asks to pay instead.
            run.Shows("MenuMessageBox\n  m_lbText: " + Localization.instance.Get("GACHA_PayTips"));

            // the day's free draw once; the server's refusal of a second reaches the menu
            run.Send("send MenuMessageBox OnCancel").Send("send MenuGacha SelectPage3").Send("send MenuGacha PickButton");
            run.Shows("MenuGetMaid");
            run.Send("send MenuGachaAnim OnNext").Send("frames 40").Send("send MenuGetMaid OnExit").Send("send MenuGacha PickButton");
            run.Shows("m_lbText: " + Localization.instance.Get("ERR_903"));
        }
    }

    [Fact]
    public void NothingIsSentInLocalMode()
    {
        // One ticket and 1000 gold, yet nothing changes: no connecting menu, tickets still 1, no
        // maids.
        PlayerInfo player = OpenLocal(0, 1, 1000, 0);
        Player.Run("send MenuGacha PickButtonLeft");
        Player.Frames(5);
        Assert.False(MenuConnecting.ins.IsShown);
        Assert.Equal(1, player.profile.gachaticket);
        Assert.Empty(player.maids);
    }

    [Fact]
    public void FullRosterRefusesDrawsAndTenDrawNeedsElevenSlots()
    {
        int max = PlayerInfo.GetDefaultPlayerInfo().profile.MaxMaidCount;
        // Full roster: BagIsFull, and OK leads to the store.
        OpenLocal(0, 10, 0, 0, max);
        Player.Run("send MenuGacha PickButtonLeft");
        Assert.Contains(Localization.instance.Get("GACHA_BagIsFull"), GameRun.PlayerScreen());
        Player.Run("send MenuMessageBox OnOK");
        Assert.True(MenuStore.ins.IsShown);

        // With 10 free slots a single draw passes, but a ten-draw is refused.
        OpenLocal(0, 10, 0, 0, max - 10);
        Player.Run("send MenuGacha PickButtonLeft");
        Assert.DoesNotContain("MenuMessageBox", GameRun.PlayerScreen());
        Player.Run("send MenuGacha PickButtonRight");
        Assert.Contains(Localization.instance.Get("GACHA_BagIsFull"), GameRun.PlayerScreen());
    }

    [Fact]
    public void PageZeroWithoutTicketsOrGoldOffersTheStore()
    {
        OpenLocal(0, 9, 2999, 0);
        Player.Run("send MenuGacha PickButtonRight");
        Assert.Contains(Localization.instance.Get("GACHA_PayTips"), GameRun.PlayerScreen());
        Player.Run("send MenuMessageBox OnOK");
        Assert.True(MenuStore.ins.IsShown);
        // The store opens on its gold tab.
        Assert.Equal(EClickStatus.ClickGold, MenuStore.ins.m_menuCtrl.CurrClickStatus);
    }

    [Fact]
    public void PageOneDrawsAsManyAsFriendPointsAndSlotsAllow()
    {
        // 199 friend points: pressing draw gives ERR_900.
        OpenLocal(1, 0, 0, 199);
        Player.Run("send MenuGacha PickButtonLeft");
        Assert.Contains(Localization.instance.Get("ERR_900"), GameRun.PlayerScreen());
        Player.Run("send MenuMessageBox OnOK");

        OpenLocal(1, 0, 0, 650);
        Assert.Contains("Label: Draw 3", GameRun.PlayerScreen());
        // 5000 points, but only 4 free slots, caps the button at Draw 4.
        OpenLocal(1, 0, 0, 5000, PlayerInfo.GetDefaultPlayerInfo().profile.MaxMaidCount - 4);
        Assert.Contains("Label: Draw 4", GameRun.PlayerScreen());

        // lastMysteryGachaTime 0 turns the label into the free draw.
        OpenLocal(1, 0, 0, 5000, 0, 0);
        Assert.Contains("Label: " + Localization.instance.Get("GACHA_FreeDelegate"), GameRun.PlayerScreen());
    }

    [Fact]
    public void PageTwoOnlyOnItsDaysADayApartForGold()
    {
        string cant = "Label: " + Localization.instance.Get("GACHA_CantGacha");
        SetDay(DayOfWeek.Tuesday);
        // On Tuesday page 2 can't draw.
        OpenLocal(2, 0, 1000, 0, 0, 0);
        Assert.Contains(cant, GameRun.PlayerScreen());

        SetDay(DayOfWeek.Monday);
        // On Monday a draw 23 hours earlier still blocks it; DateTime2CPPTime gives the stored
        // time form.
        OpenLocal(2, 0, 1000, 0, 0, ServerTime.DateTime2CPPTime(ServerTime.Now.AddHours(-23)));
        Assert.Contains(cant, GameRun.PlayerScreen());

        // A Monday with no earlier draw enables the button, but 499 gold is refused with ERR_902.
        OpenLocal(2, 0, 499, 0, 0, 0);
        Assert.DoesNotContain(cant, GameRun.PlayerScreen());
        Player.Run("send MenuGacha PickButton");
        Assert.Contains(Localization.instance.Get("ERR_902"), GameRun.PlayerScreen());
    }
}
