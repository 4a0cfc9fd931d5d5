extern alias server;
using System;
using Assets.Scripts.Menu.MenuAchievement;
using Xunit;

// Achievements and daily rewards (jobs-ui J9) as the README runs them: from the lobby's login-reward button,
// the daily tab lists its rows with their rewards, a claim pays and marks the row claimed, then the achievement tab.
public class AchievementRunTests
{
    [Fact]
    public void TabsListRowsAndClaimPaysAndMarksClaimed()
    {
        using (var run = new GameRun().Start())
        {
            server::GameServer.Player alice = run.Server.AddPlayer("alice", "pw");
            alice["monthly"] = server::GameServer.Server.Now + 30 * 86400;
            run.LogIn("alice").CloseAnnouncement();
            run.Send("send MenuLobby OnLoginReward").Shows("MainTitle: Daily Rewards", "LabelTitle: Month Card Bonus",
                "LabelRewardDescrtion: 50 Gold, 10 AP", "ButtonLabel: Claim");
            run.Send("click " + AchievementTests.Slot + "001/ButtonTigger").Shows("m_lbText: Reward claimed.", "LabelTitle: Month Card Bonus",
                "ItemTriggerSubTitle: Claimed", "m_lbGold: 150", "m_lbAPCurrent: 30");
            lock (run.Server.Players) Assert.Equal(150, alice["gold"]);
            run.Send("send MenuMessageBox OnOK");
            run.Send("send MenuAchievement OnClickAchievement").Shows("MainTitle: Achievements", "LabelTitle: Level 10",
                "LabelRewardDescrtion: 2 items, 20 Gold, 100 Friend Points", "ItemTriggerSubTitle: Not reached");
        }
    }
}

// The rules, in-process against the server stand-in: claimed rows, the flags, the monthly row.
public class AchievementTests : IDisposable
{
    internal const string Slot = "Assets.Scripts.Menu.MenuAchievement.SubPanel.UIAchievementSlot";
    private readonly server::GameServer.Server m_server = new server::GameServer.Server();
    private readonly server::GameServer.Player m_player;

    public AchievementTests()
    {
        m_server.Start();
        m_player = m_server.AddPlayer("ach", "pw");
        Player.Boot();
        MenuConnecting.ins.Unload();
        Singleton<GameDefine>.ins.BUNDLE_SERVER_PATH_ROOT_LIST = new[] { "http://127.0.0.1:" + m_server.ContentPort + "/" };
        GameRun.Connect(m_server, "ach");
    }

    public void Dispose()
    {
        MenuConnecting.ins.Unload();
        m_server.Stop();
    }

    // Opens the menu on the daily tab, or the achievement tab, and gives the screen once its rows are in.
    private static string Open(bool achievementTab = false)
    {
        Singleton<MenuAchievement>.ins.Show(null);
        GameRun.Until(() => !MenuConnecting.ins.IsShown);
        if (achievementTab) Player.Run("send MenuAchievement OnClickAchievement");
        GameRun.Until(() => !MenuConnecting.ins.IsShown);
        return Player.Run("screen");
    }

    // Claims the row in the slot through its button.
    private static string Claim(int slot)
    {
        Player.Run("click " + Slot + slot.ToString("D3") + "/ButtonTigger");
        GameRun.Until(() => MenuMessageBox.ins.IsShown && !MenuConnecting.ins.IsShown);
        string screen = Player.Run("screen");
        Player.Run("send MenuMessageBox OnOK");
        return screen;
    }

    [Fact]
    public void ClaimedRowLosesItsClaimButton()
    {
        m_player["monthly"] = server::GameServer.Server.Now + 86400;
        Open();
        Claim(1);
        GameRun.Until(() => !MenuConnecting.ins.IsShown);
        Assert.Contains("no object", Player.Run("click " + Slot + "001/ButtonTigger"));
    }

    // Only shown rows are listed, one level row at a time: the next once it is claimed, then the "all done" row.
    [Fact]
    public void AchievementRowsFollowFlags()
    {
        m_player["lv"] = 20;
        m_player.Maids.Add(new SimpleJson.JsonObject { { "id", 1 }, { "configid", 1 }, { "lv", 1 } });
        string screen = Open(true);
        Assert.Contains("LabelTitle: Level 10", screen);
        Assert.DoesNotContain("Level 20", screen);
        Assert.Contains("ItemTriggerSubTitle: 0 / 10", screen);
        Assert.DoesNotContain("Achievement_ID007", screen);

        Claim(0);
        GameRun.Until(() => !MenuConnecting.ins.IsShown);
        screen = Player.Run("screen");
        Assert.Contains("LabelTitle: Level 20", screen);
        Assert.DoesNotContain("Level 10", screen);

        Claim(0);
        GameRun.Until(() => !MenuConnecting.ins.IsShown);
        Assert.Contains("LabelDescription: Every level reward is claimed.", Player.Run("screen"));
    }

    [Fact]
    public void MonthlyRowSendsNonSubscriberToStoreMonthCardTab()
    {
        string screen = Open();
        Assert.Contains("ButtonLabel: Buy", screen);
        Player.Run("click " + Slot + "001/ButtonTigger");
        Assert.True(MenuStore.ins.IsShown);
        Assert.Equal(EClickStatus.ClickPayMonth, MenuStore.ins.m_menuCtrl.CurrClickStatus);
    }
}
