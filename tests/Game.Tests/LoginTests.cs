/*
 * Three groups of tests. LoginTests drive child processes through GameRun: known and new players,
 * no server, a version mismatch, local mode and Mobage sign-in. ConnectionTests give each test its
 * own server, connect carol through WWWConnect in this process and check pushes, error acks and
 * ack timeouts. NameCheckTests boot the game in this process and press the name creator's confirm
 * or type into the input box, reading each result from the printed screen.
 */
extern alias server;
using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using SimpleJson;
using UnityEngine;
using Xunit;

// Log in, create a character, local mode, the Mobage path (jobs-ui J1-J2, jobs-systems J1-J4), run as the README does.
public class LoginTests
{
    [Fact]
    public void KnownPlayerReachesLobbyWithNoticesQueued()
    {
        using (var run = new GameRun())
        {
            // Set before Start. Each field feeds one login notice in turn: FpEx the friend points,
            // the guard fields 3 wins and 1 loss as 4 challenges, and monthly two days ahead the
            // month card.
            server::GameServer.Player alice = run.Server.AddPlayer("alice", "pw");
            alice.FpEx = 3;
            alice.GuardMaid = 201;
            alice.GuardWins = 3;
            alice.GuardLosses = 1;
            alice["monthly"] = server::GameServer.Server.Now + 2 * 86400;
            run.Start().LogIn("alice").CloseAnnouncement();
            run.Shows("m_lbText: You can exchange 3 friend points.");
            run.Send("send MenuMessageBox OnOK");
            run.Shows("m_lbText: Your guard Dana was challenged 4 times and won 3.");
            run.Send("send MenuMessageBox OnOK");
            run.Shows("m_lbText: Your monthly card ends in");
            run.Send("send MenuMessageBox OnOK");
            run.Shows("m_labMonthly: Month card: 1 days left");
        }
    }

    [Fact]
    public void NewNameIsCreatedAndShownInLobby()
    {
        using (var run = new GameRun().Start())
        {
            run.TypeLogin("bob");
            run.Shows("MenuRoleCreate");
            // Spaces around the name are trimmed; both the lobby and the server record show Bobby.
            run.Send("type NameCreater/TextfieldView/Input  Bobby ");
            run.Send("send NameCreater OnButtonClickSure");
            run.Shows("m_lbText: Create your character with this name?");
            run.Send("send MenuCommonTip OnOK");
            run.PlayOpeningBattle().WaitFor("Enter game state GS_Lobby");
            run.Shows("m_lbPlayerName: Bobby");
            // each analytics POST's signature reads back, form-decoded, as the 20 bytes it was made of
            MatchCollection urls = Regex.Matches(run.Output, @"GetDMPUrl URL = (\S+)");
            Assert.NotEmpty(urls);
            foreach (Match url in urls)
                Assert.Equal(20, Convert.FromBase64String(HttpUtility.ParseQueryString(new Uri(url.Groups[1].Value).Query)["sign"]).Length);
            Assert.Equal("Bobby", run.Server.Players["bob"].Profile["name"]);
            // a later login of the made role is a known player's: the announcement first
            run.Send("quit").Start().LogIn("bob").CloseAnnouncement();
        }
    }

    [Fact]
    public void NoServerShowsConnectFail()
    {
        // Without a server, GATE_PORT 1 and a bundle URL on port 1 make the bundle fetch fail, and
        // the player sees the connect-fail message.
        using (var run = new GameRun(false).Start())
        {
            run.TypeLogin("alice");
            run.WaitFor("E_GetBundleResult.Error");
            run.Shows("m_lbText: Could not connect to the server.");
        }
    }

    [Fact]
    public void ServerOfAnotherMinorVersionShowsErr30001()
    {
        using (var run = new GameRun())
        {
            // The server reports 1.5.0; the reply's version is awaited in the output before the
            // out-of-date message.
            run.Server.Version = "1.5.0";
            run.Server.AddPlayer("alice", "pw");
            run.Start().TypeLogin("alice");
            run.WaitFor("\"version\":\"1.5.0\"");
            run.Shows("m_lbText: This version of the game is out of date.");
        }
    }

    [Fact]
    public void LocalModeOpensLobbyWithDefaultPlayer()
    {
        // LOCAL_MODE=1 skips login and opens the lobby with the default player named Local.
        using (var run = new GameRun(false).Start("LOCAL_MODE=1"))
        {
            run.Shows("m_lbPlayerName: Local");
        }
    }

    [Fact]
    public void MobageSignsInExchangesTokensAndLogsInWithUserId()
    {
        using (var run = new GameRun())
        {
            // Name and password match MOBAGE_USER, so the later login finds this player.
            run.Server.AddPlayer("10001", "1234");
            // the first temporary token is refused; the second try's steps then run once each
            var temp = run.Server.Routes["auth.mobageHandler.requestTempToken"];
            // The replacement handler puts back the original on its first call, so only the first
            // temporary-token request gets error 500.
            run.Server.Routes["auth.mobageHandler.requestTempToken"] = (s, m) =>
            {
                run.Server.Routes["auth.mobageHandler.requestTempToken"] = temp;
                return server::GameServer.Server.Error(500);
            };
            run.Start("MOBAGE=1", "MOBAGE_USER=10001");
            run.Send("frames 10");
            run.Send("send MenuLogin OnBGClicked");
            run.Shows("m_lbText: The connection has ended.");
            run.Send("send MenuMessageBox OnOK");
            // the request's time limit then ends the try
            run.Shows("m_lbText: Mobage sign-in failed.");
            run.Send("send MenuMessageBox OnOK");
            run.Send("send MenuLogin OnBGClicked");
            run.WaitFor("after FromJsonString");
            // The second try requests the token credential once and leaves exactly one access
            // token on the server.
            Assert.Single(Regex.Matches(run.Output, "CALL >>> RequestTokenCredential"));
            Assert.Single(run.Server.AccessTokens);
            run.Shows("m_lbServerName: Local");
            run.Send("send MenuLogin OnLogin");
            run.WaitFor("Enter game state GS_Lobby");
            run.Shows("m_lbPlayerName: 10001");
            // The login request carries frommobage 1.
            Assert.Contains("\"frommobage\":1", run.Output);
        }
    }
}

// WWWConnect against the server stand-in, in-process: a push before its ack, an error ack, an ack timeout.
public class ConnectionTests : IDisposable
{
    /// <summary>
    /// A new server per test, since xUnit makes a new instance for each test.
    /// </summary>
    private readonly server::GameServer.Server m_server = new server::GameServer.Server();

    public ConnectionTests()
    {
        m_server.Start();
        m_server.AddPlayer("carol", "pw");
        GameRun.Boot();
        // Every test starts connected as carol.
        GameRun.Connect(m_server, "carol");
    }

    public void Dispose()
    {
        MonoSingleton<WWWConnect>.ins.Disconnect();
        m_server.Stop();
    }

    /// <summary>
    /// Waits up to 300 frames for the callback and returns its data, null on an ack timeout.
    /// </summary>
    private static JsonObject Request(string route, JsonObject msg)
    {
        JsonObject reply = null;
        bool called = false;
        MonoSingleton<WWWConnect>.ins.Request(route, msg, E_SignalType.OnPlayer, data => { reply = data; called = true; });
        GameRun.Until(() => called);
        return reply;
    }

    [Fact]
    public void RequestCompletesWithThePushThatCameBeforeItsAck()
    {
        JsonObject reply = Request("area.playerHandler.getPlayerInfo", new JsonObject { { "uid", 0 } });
        // The reply is the onPlayer push that came before the ack, and it already set the local
        // player's uid.
        Assert.Equal("onPlayer", reply["_r"]);
        Assert.Equal("carol", Singleton<PlayerInfoManager>.ins.LocalPlayer.uid);
    }

    [Fact]
    public void ErrorAckDisconnectsShowsTheErrorAndLogsInAgain()
    {
        // A tip opened beforehand checks that the error path closes it.
        Singleton<MenuCommonTip>.ins.Show("open before", null, null);
        JsonObject reply = Request("area.playerHandler.createRole", new JsonObject { { "playername", "again" } });
        // The name is refused with 409, the connection goes offline and the screen shows ERR_409's
        // text, falling back to ERR_Session.
        Assert.Equal(409, reply.GetErrorCode());
        Assert.Equal(E_ConnectionState.Offline, MonoSingleton<WWWConnect>.ins.State);
        Assert.Contains("m_lbText: " + Localization.instance.TryGet("ERR_409", "ERR_Session"), Player.Run("screen"));
        GameState before = MonoSingleton<GameStateManager>.ins.CurState;
        // OK returns to GS_Startup, a new state object.
        Player.Run("send MenuMessageBox OnOK");
        Assert.NotSame(before, MonoSingleton<GameStateManager>.ins.CurState);
        Assert.IsType<GS_Startup>(MonoSingleton<GameStateManager>.ins.CurState);
        Assert.DoesNotContain("MenuCommonTip", GameRun.PlayerScreen());
    }

    [Fact]
    public void AckTimeoutGivesNullAndDisconnects()
    {
        // The handler sleeps 1.5 seconds against a 0.5-second ack limit.
        m_server.Routes["area.playerHandler.slow"] = (s, m) => { Thread.Sleep(1500); return new server::SimpleJson.JsonObject(); };
        float ackTimeOut = WWWConnect.ACK_TIME_OUT;
        WWWConnect.ACK_TIME_OUT = 0.5f;
        try
        {
            Assert.Null(Request("area.playerHandler.slow", new JsonObject()));
            Assert.Equal(E_ConnectionState.Offline, MonoSingleton<WWWConnect>.ins.State);
        }
        finally
        {
            // ACK_TIME_OUT is static, so it is put back even when an assert fails.
            WWWConnect.ACK_TIME_OUT = ackTimeOut;
        }
    }
}

// NameCreater's checks on the create-role menu, and the input box that uses its word filter.
public class NameCheckTests
{
    public NameCheckTests()
    {
        GameRun.Boot();
    }

    /// <summary>
    /// null skips typing so the input keeps its text. Whichever dialog opened is closed, and its
    /// second printed line, the message, is returned trimmed.
    /// </summary>
    private static string Sure(string typed)
    {
        if (typed != null) Player.Run("type NameCreater/TextfieldView/Input " + typed);
        Player.Run("send NameCreater OnButtonClickSure");
        string screen = Player.Run("screen");
        Player.Run(screen.StartsWith("MenuCommonTip") ? "send MenuCommonTip OnCancel" : "send MenuMessageBox OnOK");
        return screen.Split('\n')[1].Trim();
    }

    [Fact]
    public void NameCreaterChecksEachRuleBeforeConfirming()
    {
        Singleton<MenuRoleCreate>.ins.Show(true);
        Player.Frames(1);
        Assert.Equal("m_lbText: Please enter a name.", Sure(null));
        Assert.Equal("m_lbText: Please enter a name.", Sure("   "));
        Assert.Equal("m_lbText: The name holds a word that is not allowed.", Sure("myadmin"));
        Assert.Equal("m_lbText: The name holds a character that is not allowed.", Sure("a@b"));
        // Surrounding spaces are trimmed and the name is cut to 8 characters, abcdefgh, before
        // confirming.
        Assert.Equal("m_lbText: Create your character with this name?", Sure("  abcdefghij "));
        Assert.Equal("abcdefgh", NameCreater.Instance().LabelNameInput.text);
        // Setting the text directly skips the cut, so 9 characters reach the length rule.
        NameCreater.Instance().transform.Find("TextfieldView/Input").GetComponent<UIInput>().text = "abcdefghi";
        Assert.Equal("m_lbText: A name has 1 to 8 characters.", Sure(null));
        Singleton<MenuRoleCreate>.ins.Unload();
    }

    [Fact]
    public void InputBoxTrimsFiltersCutsAndCallsBackOnce()
    {
        int calls = 0;
        string result = null;
        Singleton<MenuInputBox>.ins.Show("", "Title", 8, text => { calls++; result = text; });
        // Trimmed to "hi admin there", the filtered word becomes ***, and the result is cut to 8
        // characters: "hi *** t".
        Player.Run("type MenuInputBox/m_input   hi admin there ");
        Assert.Equal("hi *** t", result);
        Player.Run("type MenuInputBox/m_input   hi admin there ");
        // The second input didn't run the callback again.
        Assert.Equal(1, calls);
    }
}
