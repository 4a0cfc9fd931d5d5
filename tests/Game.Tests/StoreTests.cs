/*
 * Store tests buy through the menus in two ways. StoreJobTests starts a GameRun with its own
 * server, logs in, and after each sent command waits on screen text. StoreTests runs the game in
 * process against a server object and checks both that server's player record and the local
 * PlayerInfo. Rows are addressed as ItemSrc(Clone)#n and buys are confirmed with the message box's
 * OK. The MOBAGE tests switch the game flag and a paid switch for the billing check, and Dispose
 * puts both back.
 */
extern alias server;
using System;
using UnityEngine;
using Xunit;

// The store (jobs-ui J6-J7), run as the README does: opened from the lobby, one and ten bought with gold, the month
// card and VIP tabs; with MOBAGE on, the gold tab's packs and a purchase the billing service refuses as unpaid.
public class StoreJobTests
{
    private static void OpenStore(GameRun run)
    {
        // The store counts as open once the gold count appears on screen.
        run.CloseAnnouncement().Send("send MenuLobby OnOpenStore").Shows("GoldCount:");
    }

    [Fact]
    public void BuysOneAndTenWithGoldFromTheLobby()
    {
        using (var run = new GameRun())
        {
            server::GameServer.Player alice = run.Server.AddPlayer("alice", "pw");
            // After one and then ten are bought, 550 gold has been spent on the eleven items,
            // leaving 50.
            alice["gold"] = 600;
            OpenStore(run.Start().LogIn("alice"));
            foreach (string buy in new[] { "BuyOne", "BuyTen" })
            {
                // Each buy is a row click, the buy button and the confirm box's OK. The second OK
                // closes the success box.
                run.Send("click ItemSrc(Clone)#0").Send("send MenuStore " + buy).Send("send MenuMessageBox OnOK");
                run.Shows("m_lbText: Purchase complete.");
                run.Send("send MenuMessageBox OnOK");
            }
            run.Send("click ItemSrc(Clone)#1");
            Assert.Contains("TotalNum: Owned: 11", run.Shows("GoldCount: 50"));
            Assert.Equal(50, alice["gold"]);
            run.Send("send MenuStore BtnPayMonth");
            run.Shows("m_labMonthly: You have no month card.");
            run.Send("send MenuStore BtnVIP");
            run.Shows("m_labVIP: VIP 0: 0/60 gold recharged");
        }
    }

    [Fact]
    public void WithMobageAGoldPackIsRefusedUnpaid()
    {
        using (var run = new GameRun())
        {
            run.Server.AddPlayer("10001", "1234");
            // MOBAGE_USER names server player 10001. After ten frames, tapping the login
            // background shows the server choice.
            run.Start("MOBAGE=1", "MOBAGE_USER=10001").Send("frames 10").Send("send MenuLogin OnBGClicked").Shows("m_lbServerName: Local");
            run.Send("send MenuLogin OnLogin").WaitFor("Enter game state GS_Lobby");
            OpenStore(run);
            run.Send("send MenuStore OnBuyGold");
            // The gold tab lists packs from 100 to 1000 gold.
            Assert.Contains("Desc: 1000 Gold", run.Shows("Desc: 100 Gold"));
            run.Send("click 1").Send("click 1/BuyMoney").Send("send MenuMessageBox OnOK");
            // The billing check finds the pack unpaid, so gold stays at 100 and the server records
            // no bill.
            Assert.Contains("GoldCount: 100", run.Shows("m_lbText: The payment was not made."));
            Assert.Empty(run.Server.Billed);
        }
    }
}

// The store's rules, in-process against the server stand-in, pressed with the typed commands.
public class StoreTests : IDisposable
{
    private readonly server::GameServer.Server m_server = new server::GameServer.Server();
    private readonly server::GameServer.Player m_player;

    public StoreTests()
    {
        // The variable is set, and the server started, before the game boots.
        Environment.SetEnvironmentVariable("MOBAGE_USER", "7");
        m_server.Start();
        GameRun.Boot();
        m_player = m_server.AddPlayer("alice", "pw");
    }

    public void Dispose()
    {
        GameDefine.ins.MOBAGE = false;
        // Both are reset so a later test starts with MOBAGE off and the bill unpaid.
        MobageBankDebit.SetPaidForTest(false);
        m_server.Stop();
    }

    // Logs in with the server player as set, then opens the store on its props tab.
    private void OpenStore()
    {
        // The list is cleared first, so the wait below ends on this opening's buy history answer
        // rather than on an older one.
        MenuStore.ins.m_reqBuyHistoryList = null;
        GameRun.Connect(m_server, "alice");
        MenuStore.ins.Show(null);
        GameRun.Until(() => MenuStore.ins.m_reqBuyHistoryList != null);
    }

    // Presses the row and its buy button.
    private static string Press(int row, string button)
    {
        Player.Run("click ItemSrc(Clone)#" + row);
        Player.Run("send MenuStore " + button);
        // Press returns the screen without confirming, so refusals raised before the confirm box
        // can be read.
        return GameRun.PlayerScreen();
    }

    // Presses the row, the buy button and the confirm box's OK, and waits for the answer, if any.
    private static string Buy(int row, string button)
    {
        Press(row, button);
        Player.Run("send MenuMessageBox OnOK");
        // Twenty frames give the server's answer time to arrive.
        Player.Frames(20);
        return GameRun.PlayerScreen();
    }

    [Fact]
    public void NothingSentWithoutGoldOrRoomOrInLocalMode()
    {
        m_player["gold"] = 400;
        m_player.Items.Add(new server::SimpleJson.JsonObject { { "configid", 1001 }, { "amount", 90 } });
        m_player.Items.Add(new server::SimpleJson.JsonObject { { "configid", 1003 }, { "amount", 10 } });
        OpenStore();
        // 400 gold does not cover ten.
        Assert.Contains("m_lbText: Not enough gold.", Buy(0, "BuyTen"));
        Player.Run("send MenuMessageBox OnOK");
        m_player["gold"] = 600;
        // The local profile is raised too, because the game read 400 at login.
        PlayerInfoManager.ins.LocalPlayer.profile.gold = 600;
        // Ten more on top of 90 held of item 1001 is refused as over the carry limit. So is one
        // more of row 2's item with 10 held.
        Assert.Contains("m_lbText: You cannot carry any more of this item.", Buy(0, "BuyTen"));
        Player.Run("send MenuMessageBox OnOK");
        Assert.Contains("m_lbText: You cannot carry any more of this item.", Buy(2, "BuyOne"));
        Player.Run("send MenuMessageBox OnOK");
        // In local mode the buy shows no box and reaches no server: gold stays 600 and the local
        // count of 1001 stays 90.
        WWWConnect.ins.EnterLocalMode();
        Assert.DoesNotContain("MenuMessageBox", Buy(0, "BuyOne"));
        Assert.Equal(600, m_player["gold"]);
        Assert.Equal(90, PlayerInfoManager.ins.LocalPlayer.items.Find(x => x.configid == 1001).amount);
    }

    [Fact]
    public void DailyVipLimitLeavesTheRest()
    {
        m_player["gold"] = 1000;
        m_player["vip"] = 2;
        // Two of purchase id 2 are already bought today at VIP 2, so row 2 offers Buy 2 while row
        // 1 offers Buy 5.
        m_player.Purchases.Add(new server::SimpleJson.JsonObject { { "id", 2 }, { "lastPurchaseTime", server::GameServer.Server.Now }, { "dailyPurchaseAmount", 2 } });
        OpenStore();
        Player.Run("click ItemSrc(Clone)#2");
        Assert.Contains("Label: Buy 2", GameRun.PlayerScreen());
        Player.Run("click ItemSrc(Clone)#1");
        Assert.Contains("Label: Buy 5", GameRun.PlayerScreen());
        // The ten-buy on row 1 costs 150, taking gold from 1000 to 850. The next click on that row
        // hits the VIP daily limit.
        Buy(1, "BuyTen");
        Player.Run("send MenuMessageBox OnOK");
        Assert.Equal(850, m_player["gold"]);
        Player.Run("click ItemSrc(Clone)#1");
        Assert.Contains("m_lbText: You have bought as many as your VIP level allows today.", GameRun.PlayerScreen());
        Player.Run("send MenuMessageBox OnOK");
        // After the limit box closes, the gold tab is showing. Reopening the store returns to the
        // props tab.
        Assert.Contains("Desc: 100 Gold", GameRun.PlayerScreen());
        MenuStore.ins.Show(null);
        Assert.DoesNotContain("Desc: 100 Gold", GameRun.PlayerScreen());
        Player.Run("send MenuStore OnBuyGold");
        Assert.Contains("Desc: 100 Gold", GameRun.PlayerScreen());
    }

    [Fact]
    public void RosterExpansionCaps()
    {
        m_player["gold"] = 1000;
        m_player["additiveMaidSlot"] = 150;
        OpenStore();
        // At 150 extra slots the roster is full. From 145, one expansion reaches exactly 250/250,
        // so each expansion is 5 slots here and 147 would pass the limit. The buy costs 100.
        Assert.Contains("m_lbText: The roster cannot be expanded any further.", Press(3, "BuyOne"));
        Player.Run("send MenuMessageBox OnOK");
        // The local profile and the server record are kept equal so both sides judge the same
        // count.
        PlayerInfoManager.ins.LocalPlayer.profile.additiveMaidSlot = m_player["additiveMaidSlot"] = 147;
        Assert.Contains("m_lbText: This expansion would pass the roster's limit.", Press(3, "BuyOne"));
        Player.Run("send MenuMessageBox OnOK");
        PlayerInfoManager.ins.LocalPlayer.profile.additiveMaidSlot = m_player["additiveMaidSlot"] = 145;
        Assert.Contains("m_lbText: Purchase complete. Roster: 250/250", Buy(3, "BuyOne"));
        Assert.Equal(900, m_player["gold"]);
    }

    // MOBAGE on, with the platform's client the game keeps (signed in as MOBAGE_USER).
    private static void MobageOn()
    {
        GameDefine.ins.MOBAGE = true;
        // The callback counter is reset and a fresh MobageClient is created, the client the error
        // calls below go through.
        Global.Instance.m_mobageCallbackNumber = 0;
        new GameObject("MobageClient").AddComponent<MobageClient>();
    }

    [Fact]
    public void RealMoneyOnlyWithMobageAndItsErrorsAnswered()
    {
        // the packs never listed (1101, 1102) first and last
        var packs = StaticConfigure.ins.itemsInPurcase;
        // The reordered list is restored right after the screen is read, before any assert can
        // throw.
        StaticConfigure.ins.itemsInPurcase = new[] { packs[4], packs[0], packs[1], packs[2], packs[3], packs[5] };
        OpenStore();
        Player.Run("send MenuStore OnBuyGold");
        Player.Run("click 1");
        string screen = GameRun.PlayerScreen();
        StaticConfigure.ins.itemsInPurcase = packs;
        Assert.Contains("Desc: 1000 Gold", screen);
        Assert.Contains("Label: Buy\n", screen);
        // With MOBAGE off, the buy ends at the "mobage close" message.
        Player.Run("click 1/BuyMoney");
        Player.Run("send MenuMessageBox OnOK");
        Assert.Contains("m_lbText: mobage close", GameRun.PlayerScreen());
        Player.Run("send MenuMessageBox OnOK");
        MobageOn();
        // Errors 500 and 403 from the debit dialog map to different messages, and neither changes
        // the player's 100 gold.
        MobageClient.Instance.BankDbtDlgOnError(new MobageError(500, "outlet"));
        Assert.Contains("m_lbText: The payment could not be processed.", GameRun.PlayerScreen());
        Player.Run("send MenuMessageBox OnOK");
        MobageClient.Instance.BankDbtDlgOnError(new MobageError(403, "token"));
        Assert.Contains("m_lbText: Your sign-in has expired.", GameRun.PlayerScreen());
        Assert.Equal(100, m_player["gold"]);
    }

    [Fact]
    public void PaidBillCreditedAfterServerConfirms()
    {
        OpenStore();
        MobageOn();
        MobageBankDebit.SetPaidForTest(true);
        // The server's billing check reads the same paid switch, so this bill passes.
        m_server.BillingPaid = MobageBankDebit.IsPaid;
        Player.Run("send MenuStore OnBuyGold");
        Player.Run("click 1");
        Player.Run("click 1/BuyMoney");
        Player.Run("send MenuMessageBox OnOK");
        // Once the server confirms, the pack's gold is credited: 100 becomes 400, both on screen
        // and on the server.
        Player.Frames(30);
        Assert.Contains("m_lbText: Gold purchase complete.", GameRun.PlayerScreen());
        Assert.Contains("GoldCount: 400", GameRun.PlayerScreen());
        Assert.Equal(400, m_player["gold"]);
    }
}
