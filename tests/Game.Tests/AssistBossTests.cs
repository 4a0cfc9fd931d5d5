/*
 * Tests the assist-boss menu in two ways. The first test drives a child game process through
 * GameRun's typed commands. The others boot the game inside this test process through Open,
 * connect it to a GameServer.Server and read the menu controller's objects and the server's player
 * records directly. Open must run before Run, NoBossArray or any use of m_menu and m_me, because
 * it creates the server and sets those fields.
 */
extern alias server;
using System;
using UnityEngine;
using Xunit;

// Assist bosses (jobs-ui J8): the list and an attack against the server stand-in, and the checks on SP, the
// reward and the forced revive's cost.
public class AssistBossTests : IDisposable
{
    /// <summary>
    /// Set only by Open, so it stays null in the test that uses GameRun instead; Dispose allows for
    /// that with ?.
    /// </summary>
    private server::GameServer.Server m_server;
    private server::GameServer.Player m_me;
    /// <summary>
    /// The controller behind MenuAssistBoss; tests read the active flags of its GameObjects to tell
    /// which confirm or buy panel opened.
    /// </summary>
    private UIMenuAssistBoss m_menu;

    public void Dispose()
    {
        m_server?.Stop();
    }

    // Logs alice (with a captain maid) in, in this process, with the SP given and opens the boss list; bob's
    // boss comes first from the server.
    private void Open(int sp)
    {
        m_server = new server::GameServer.Server();
        m_server.Start();
        m_server.AddPlayer("bob", "pw");
        m_me = m_server.AddPlayer("alice", "pw");
        // Set before Connect. Later SP changes must be made on both the client profile and this
        // record, as ChargingByPointsNeedsMoreThanTwoSp does.
        m_me["SP"] = sp;
        GameRun.Boot();
        GameRun.Connect(m_server, "alice");
        Singleton<MenuAssistBoss>.ins.Show(null);
        // Showing takes frames. Until pumps up to 300 of them and fails with the printed screen.
        GameRun.Until(() => Singleton<MenuAssistBoss>.ins.IsShown);
        m_menu = (UIMenuAssistBoss)Singleton<MenuAssistBoss>.ins.Controller;
    }

    // From now on the server's list replies carry no boss array.
    private void NoBossArray()
    {
        // Replaces the route handler for the rest of the test on this server. It pushes
        // onSocBossList with an empty object and acks with another empty one.
        m_server.Routes["area.socbossHandler.getSocBossList"] = (s, m) => { s.Push("onSocBossList", new server::SimpleJson.JsonObject()); return new server::SimpleJson.JsonObject(); };
    }

    /// <summary>
    /// Sends each command in this process, then runs 45 frames so replies settle before the screen
    /// is printed.
    /// </summary>
    private string Run(params string[] commands)
    {
        foreach (string c in commands) Player.Run(c);
        Player.Frames(45);
        return Player.Run("screen");
    }

    [Fact]
    public void ListShowsOwnBossFirstAndAnAttackSpendsSp()
    {
        using (GameRun run = new GameRun().Start())
        {
            run.Server.AddPlayer("bob", "pw");
            run.LogIn("alice").CloseAnnouncement().Send("send MenuLobby OnAssistBoss");
            // Waits until bob's entry is listed, then compares positions to check that alice's
            // entry is printed above it.
            string screen = run.Shows("lbl_nameLv: bob Lv.1");
            Assert.True(screen.IndexOf("lbl_nameLv: alice Lv.1") < screen.IndexOf("lbl_nameLv: bob Lv.1"), screen);
            run.Send("send MenuAssistBoss OnClickItem 10001");
            run.Shows("lbl_name: bob");

            run.Send("send MenuAssistBoss BtnAttack");
            screen = run.Shows("m_tipsPoint: 4/3");
            Assert.DoesNotContain("lbl_name: bob", screen);
            // The server runs in this process, so its records show what the attack changed: SP
            // left at 4 and bob's 5000-HP boss down by 1100.
            Assert.Equal(4, run.Server.Players["alice"]["SP"]);
            Assert.Equal(5000 - 1100, run.Server.Players["bob"].Boss.Hp);
        }
    }

    [Fact]
    public void AttackWithNoSpOffersTheItemOrTheStore()
    {
        Open(0);
        Run("send MenuAssistBoss OnClickItem 10001", "send MenuAssistBoss BtnAttack");
        // With 0 SP the tips panel offers buy instead of OK, and bob's boss State stays 0 on the
        // server.
        Assert.True(m_menu.m_tipsAttackMgr.activeInHierarchy);
        Assert.True(m_menu.m_attackBuy.activeSelf);
        Assert.False(m_menu.m_attackOk.activeSelf);
        Assert.Equal(0, m_server.Players["bob"].Boss.State);

        // Giving the local player one item of configid 1001 switches the same panel to OK.
        Singleton<PlayerInfoManager>.ins.LocalPlayer.items = new[] { new ItemInfo { configid = 1001, amount = 1 } };
        Run("send MenuAssistBoss BtnAttack");
        Assert.True(m_menu.m_attackOk.activeSelf);
        Assert.False(m_menu.m_attackBuy.activeSelf);
    }

    [Fact]
    public void ChargingByPointsNeedsMoreThanTwoSp()
    {
        // With 2 SP, charging shows the buy button.
        Open(2);
        Run("send MenuAssistBoss OnClickItem 10001", "send MenuAssistBoss BtnCharge");
        Assert.True(m_menu.m_chargeBuyPoint.activeSelf);
        Assert.False(m_menu.m_chargeOkPoint.activeSelf);

        // Both sides get 3 SP so the client's check and the server's deduction agree.
        Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.SP = 3;
        m_me["SP"] = 3;
        Run("send MenuAssistBoss BtnCharge");
        Assert.True(m_menu.m_chargeOkPoint.activeSelf);
        NoBossArray();
        Run("send MenuAssistBoss BtnOkPoint");
        // Charging spent all 3 SP and took 3300 HP, three times one attack's 1100.
        Assert.Equal(0, m_me["SP"]);
        Assert.Equal(5000 - 3300, m_server.Players["bob"].Boss.Hp);
        Assert.False(m_menu.m_objDetailABMgr.activeSelf);
        Assert.True(m_menu.m_objListABMgr.activeSelf);
    }

    [Fact]
    public void KilledBossPaysItsRewardAndAForcedReviveShowsItsCost()
    {
        Open(5);
        // One HP left so a single attack kills alice's own boss, which OnClickItem -1 selects;
        // State 2 is then checked.
        m_me.Boss.Hp = 1;
        Run("send MenuAssistBoss OnClickItem -1", "send MenuAssistBoss BtnAttack");
        Assert.Equal(2, m_me.Boss.State);

        Assert.Contains("lbl_killName: alice", Run("send MenuAssistBoss OnClickItem -1"));
        Assert.Contains("m_lbText: You claimed the reward.", Run("send MenuAssistBoss BtnGetOneReward"));
        Assert.Equal("[{\"configid\":1001,\"amount\":1}]", m_me.Items.ToString());

        // Integer division: 600 seconds to rebirth gives 10 minutes, so 20 gold.
        int cost = (m_me.Boss.RebirthTime - server::GameServer.Server.Now) / 60 * 2;
        string screen = Run("send MenuMessageBox OnOK", "send MenuAssistBoss BtnRewardBack", "send MenuAssistBoss BtnRecallTimes");
        Assert.Contains("m_lbText: Bring your boss back now for " + cost + " gold?", screen);
        Assert.Contains("lbl_bossNameLv: Frost Wyvern Lv.2", Run("send MenuMessageBox OnOK"));
        Assert.Equal(100 - cost, m_me["gold"]);

        // Second kill, from a fresh 100 gold: the revive timer shows, and after a recall with the
        // route swapped it is gone.
        m_me.Boss.Hp = 1;
        m_me["gold"] = 100;
        Assert.Contains("lbl_reliveTime", Run("send MenuAssistBoss OnClickItem -1", "send MenuAssistBoss BtnAttack"));
        NoBossArray();
        Assert.DoesNotContain("lbl_reliveTime", Run("send MenuAssistBoss BtnRecallTimes", "send MenuMessageBox OnOK"));
    }
}
