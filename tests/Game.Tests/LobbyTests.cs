/*
 * Tests the lobby in two ways. The first test logs ann into a child process and checks the status
 * board, the announcement, the friend-point notice and that every hub handler opens its menu. The
 * second runs local mode in this process and checks the message each gated handler shows, then
 * that level 5 opens training.
 */
extern alias server;
using UnityEngine;
using Xunit;

// The lobby (jobs-ui J3-J4): status board, login notices and announcement, ticker, hub buttons, and its gates.
public class LobbyTests
{
    [Fact]
    public void LobbyOpensWithBoardNoticesTickerAndHubMenus()
    {
        using (var run = new GameRun())
        {
            // Set up before Start so the login sees it: 150 exp fills half the bar and FpEx 3
            // queues the notice.
            server::GameServer.Player ann = run.Server.AddPlayer("ann", "pw");
            ann["exp"] = 150;
            ann.FpEx = 3;
            run.Start().LogIn("ann");
            run.WaitFor("Web view shows http://127.0.0.1:18080/announce");
            string screen = run.Shows("m_lab: Welcome! The server is open.");
            Assert.Contains("MenuAnnounce", screen);
            Assert.Contains("m_lbPlayerName: ann\n  m_lbPlayerLevel: 1\n  m_lbMoney: 1000\n  m_lbGold: 100\n  m_lbAPCurrent: 20\n  m_lbAPMax: 30\n  m_lbBPCurrent: 5\n  m_lbBPMax: 10", screen);
            Assert.Contains("m_spPlayerExp [fill]: 0.5", screen);
            run.Send("send MenuAnnounce OnButtonClickClose");
            run.Shows("m_lbText: You can exchange 3 friend points.");
            run.Send("send MenuMessageBox OnOK");
            // Each entry holds a lobby handler and the menu it should open.
            foreach (string hub in new[] { "OnGacha MenuGacha", "OnOpenStore MenuStore", "OnOpenCDKey MenuCDKey", "OnAP MenuAPBP",
                "OnPublicInfo MenuAnnounce", "OnOrder MenuOrder", "OnSign MenuDailyReward", "OnLoginReward MenuAchievement",
                "OnAssistBoss MenuAssistBoss", "OnFriend MenuFriendList", "OnPlayerInfo MenuPlayerInfo", "OnMaidCollection MenuMaidCollection",
                "OnRanking MenuRanking", "OnMap MenuWorldMap", "OnBattle MenuPVP", "OnMission MenuTutorial", "OnFormation MenuMaidFormation",
                "OnAlchemy MenuMetallurge", "OnSoulUpgrade MenuMaidStrengthen", "OnSoulGive MenuMaidGive", "OnSoulCombine MenuMaidCombine",
                "OnSoulSell MenuMaidSell", "OnCarriage MenuCarriage", "OnTraining MenuMaidEnhance", "OnOpenBag MenuBag" })
            {
                string[] handlerAndMenu = hub.Split(' ');
                run.Send("send MenuLobby " + handlerAndMenu[0]);
                // Newlines around the name keep a longer menu name from matching; unloading
                // returns to the lobby for the next entry.
                run.Shows("\n" + handlerAndMenu[1] + "\n");
                run.Send("send " + handlerAndMenu[1] + " Unload");
            }
        }
    }

    [Fact]
    public void LobbyGatesTrainingByLevelAndRefusesPvpLocallyAndHelp()
    {
        GameRun.Boot();
        MenuLogin.EnterLocalMode();
        Singleton<MenuLobby>.ins.Show();
        Player.Frames(5);
        Player.Run("send MenuMessageBox OnOK");         // the lobby's requests have no server in local mode
        foreach (string gate in new[] { "OnHelp: Not available yet.", "OnBattle: Not available in local mode.", "OnTrainSub: Opens at player level 5." })
        {
            // The string overload of Split separates the handler from the expected text.
            string[] handlerAndText = gate.Split(": ");
            Player.Run("send MenuLobby " + handlerAndText[0]);
            Assert.Contains("MenuMessageBox\n  m_lbText: " + handlerAndText[1], Player.Run("screen"));
            Player.Run("send MenuMessageBox OnOK");
        }
        // Level 5 meets the training gate, so no message box shows and the second button page
        // moves to x 400.
        Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.lv = 5;
        Player.Run("send MenuLobby OnTrainSub");
        Player.Frames(15);
        Assert.DoesNotContain("MenuMessageBox", Player.Run("screen"));
        Assert.Equal(400, ((UIMenuLobby)Singleton<MenuLobby>.ins.m_menuCtrl).m_goPage2Buttons.transform.localPosition.x);
    }
}
