extern alias server;
using System;
using SimpleJson;
using UnityEngine;
using Xunit;

// The store (jobs-ui J6-J7), run as the README does: opened from the lobby, one and ten bought with gold, the month
// card and VIP tabs; with MOBAGE on, the gold tab's packs and a purchase the billing service refuses as unpaid.
public class StoreJobTests
{
    private static void OpenStore(GameRun run)
    {
        run.Shows("MenuAnnounce");
        run.Send("send MenuAnnounce OnButtonClickClose");
        run.Send("send MenuLobby OnOpenStore");
        run.Shows("GoldCount:");
    }

    [Fact]
    public void BuysOneAndTenWithGoldFromTheLobby()
    {
        using (var run = new GameRun())
        {
            server::GameServer.Player alice = run.Server.AddPlayer("alice", "pw");
            alice["gold"] = 600;
            OpenStore(run.Start().LogIn("alice"));
            foreach (string buy in new[] { "BuyOne", "BuyTen" })
            {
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
            run.Start("MOBAGE=1", "MOBAGE_USER=10001").Send("frames 10").Send("send MenuLogin OnBGClicked").Shows("m_lbServerName: Local");
            run.Send("send MenuLogin OnLogin").WaitFor("Enter game state GS_Lobby");
            OpenStore(run);
            run.Send("send MenuStore OnBuyGold");
            Assert.Contains("Desc: 1000 Gold", run.Shows("Desc: 100 Gold"));
            run.Send("click 1").Send("click 1/BuyMoney").Send("send MenuMessageBox OnOK");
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
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests"));
        Environment.SetEnvironmentVariable("MOBAGE_USER", "7");
        m_server.Start();
        Player.Boot();
        Player.Frames(1);
        GameDefine.ins.GATE_PORT = m_server.GatePort;
        m_player = m_server.AddPlayer("alice", "pw");
    }

    public void Dispose()
    {
        GameDefine.ins.MOBAGE = false;
        MobageBankDebit.SetPaidForTest(false);
        m_server.Stop();
    }

    // Logs in with the server player as set, then opens the store on its props tab.
    private void OpenStore()
    {
        PlayerInfoManager.ins.LocalPlayer = null;
        MenuStore.ins.m_reqBuyHistoryList = null;
        WWWConnect.ins.Connect("alice", "pw", x => { }, x => { }, null);
        Until(() => PlayerInfoManager.ins.LocalPlayer != null);
        MenuStore.ins.Show(null);
        Until(() => MenuStore.ins.m_reqBuyHistoryList != null);
    }

    private static void Until(Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++) Player.Frames(1);
        Assert.True(done(), Player.Run("screen"));
    }

    private static string Screen()
    {
        return Player.Run("screen");
    }

    // Presses the row and its buy button.
    private static string Press(int row, string button)
    {
        Player.Run("click ItemSrc(Clone)#" + row);
        Player.Run("send MenuStore " + button);
        return Screen();
    }

    // Presses the row, the buy button and the confirm box's OK, and waits for the answer, if any.
    private static string Buy(int row, string button)
    {
        Press(row, button);
        Player.Run("send MenuMessageBox OnOK");
        Player.Frames(20);
        return Screen();
    }

    [Fact]
    public void NothingSentWithoutGoldOrRoomOrInLocalMode()
    {
        m_player["gold"] = 400;
        m_player.Items.Add(new server::SimpleJson.JsonObject { { "configid", 1001 }, { "amount", 90 } });
        m_player.Items.Add(new server::SimpleJson.JsonObject { { "configid", 1003 }, { "amount", 10 } });
        OpenStore();
        Assert.Contains("m_lbText: Not enough gold.", Buy(0, "BuyTen"));
        Player.Run("send MenuMessageBox OnOK");
        m_player["gold"] = 600;
        PlayerInfoManager.ins.LocalPlayer.profile.gold = 600;
        Assert.Contains("m_lbText: You cannot carry any more of this item.", Buy(0, "BuyTen"));
        Player.Run("send MenuMessageBox OnOK");
        Assert.Contains("m_lbText: You cannot carry any more of this item.", Buy(2, "BuyOne"));
        Player.Run("send MenuMessageBox OnOK");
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
        m_player.Purchases.Add(new server::SimpleJson.JsonObject { { "id", 2 }, { "lastPurchaseTime", server::GameServer.Server.Now }, { "dailyPurchaseAmount", 2 } });
        OpenStore();
        Player.Run("click ItemSrc(Clone)#2");
        Assert.Contains("Label: Buy 2", Screen());
        Player.Run("click ItemSrc(Clone)#1");
        Assert.Contains("Label: Buy 5", Screen());
        Buy(1, "BuyTen");
        Player.Run("send MenuMessageBox OnOK");
        Assert.Equal(850, m_player["gold"]);
        Player.Run("click ItemSrc(Clone)#1");
        Assert.Contains("m_lbText: You have bought as many as your VIP level allows today.", Screen());
        Player.Run("send MenuMessageBox OnOK");
        Assert.Contains("Desc: 100 Gold", Screen());
    }

    [Fact]
    public void RosterExpansionCaps()
    {
        m_player["gold"] = 1000;
        m_player["additiveMaidSlot"] = 150;
        OpenStore();
        Assert.Contains("m_lbText: The roster cannot be expanded any further.", Press(3, "BuyOne"));
        Player.Run("send MenuMessageBox OnOK");
        PlayerInfoManager.ins.LocalPlayer.profile.additiveMaidSlot = m_player["additiveMaidSlot"] = 147;
        Assert.Contains("m_lbText: This expansion would pass the roster's limit.", Press(3, "BuyOne"));
        Player.Run("send MenuMessageBox OnOK");
        PlayerInfoManager.ins.LocalPlayer.profile.additiveMaidSlot = m_player["additiveMaidSlot"] = 145;
        Assert.Contains("m_lbText: Purchase complete. Roster: 250/250", Buy(3, "BuyOne"));
        Assert.Equal(900, m_player["gold"]);
    }

    // The server refuses on its own what the client refuses; an error shows and sends the player to log in again.
    [Fact]
    public void ServerRefusesWhatTheClientRefuses()
    {
        m_player["gold"] = 40;
        m_player["additiveMaidSlot"] = 150;
        OpenStore();
        foreach (int[] buy in new[] { new[] { 1, 1, 402 }, new[] { 3, 2, 405 }, new[] { 1, 100, 403 }, new[] { 4, 1, 406 } })
        {
            Assert.Equal(buy[2], Ask("area.playerHandler.buy", new JsonObject { { "goodsid", buy[0] }, { "amount", buy[1] } }));
            m_player["gold"] = 10000;
        }
        Assert.Equal(402, Ask("area.mobageHandler.confirmBilling", new JsonObject { { "bankTransaction", "{\"id\":\"x\",\"items\":[]}" } }));
        Assert.Equal(10000, m_player["gold"]);
        Assert.Contains("m_lbText: The connection has ended.", Screen());
    }

    // MOBAGE on, with the platform's client the game keeps (signed in as MOBAGE_USER).
    private static void MobageOn()
    {
        GameDefine.ins.MOBAGE = true;
        Global.Instance.m_mobageCallbackNumber = 0;
        new GameObject("MobageClient").AddComponent<MobageClient>();
    }

    private static int Ask(string route, JsonObject msg)
    {
        JsonObject answer = null;
        WWWConnect.ins.Request(route, msg, E_SignalType.OnPlayerChange, x => answer = x);
        Until(() => answer != null);
        return answer.GetErrorCode();
    }

    [Fact]
    public void RealMoneyOnlyWithMobageAndItsErrorsAnswered()
    {
        OpenStore();
        Player.Run("send MenuStore OnBuyGold");
        Player.Run("click 1");
        Player.Run("click 1/BuyMoney");
        Player.Run("send MenuMessageBox OnOK");
        Assert.Contains("m_lbText: mobage close", Screen());
        Player.Run("send MenuMessageBox OnOK");
        MobageOn();
        MobageClient.Instance.BankDbtDlgOnError(new MobageError(500, "outlet"));
        Assert.Contains("m_lbText: The payment could not be processed.", Screen());
        Player.Run("send MenuMessageBox OnOK");
        MobageClient.Instance.BankDbtDlgOnError(new MobageError(403, "token"));
        Assert.Contains("m_lbText: Your sign-in has expired.", Screen());
        Assert.Equal(100, m_player["gold"]);
    }

    [Fact]
    public void PaidBillCreditedOnceAfterServerConfirms()
    {
        OpenStore();
        MobageOn();
        MobageBankDebit.SetPaidForTest(true);
        m_server.BillingPaid = MobageBankDebit.IsPaid;
        Player.Run("send MenuStore OnBuyGold");
        Player.Run("click 1");
        Player.Run("click 1/BuyMoney");
        Player.Run("send MenuMessageBox OnOK");
        Player.Frames(30);
        Assert.Contains("m_lbText: Gold purchase complete.", Screen());
        Assert.Contains("GoldCount: 400", Screen());
        Assert.Equal(400, m_player["gold"]);

        string txId = null;
        foreach (string id in m_server.Billed) txId = id;
        JsonObject again = new JsonObject { { "bankTransaction", "{\"id\":\"" + txId + "\",\"items\":[{\"item\":{\"id\":\"1002\"},\"quantity\":1}]}" } };
        Assert.Equal(409, Ask("area.mobageHandler.confirmBilling", again));
        Assert.Equal(400, m_player["gold"]);
    }
}
