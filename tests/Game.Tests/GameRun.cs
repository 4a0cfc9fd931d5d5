extern alias server;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

// Runs the game as the README starts it (a child process reading typed commands), against the
// server stand-in started in this process on free loopback ports.
public sealed class GameRun : IDisposable
{
    public readonly server::GameServer.Server Server;
    public readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    private readonly StringBuilder m_out = new StringBuilder();
    private Process m_game;
    private int m_mark;

    public GameRun(bool withServer = true)
    {
        Directory.CreateDirectory(DataDir);
        if (withServer)
        {
            Server = new server::GameServer.Server();
            Server.Start();
        }
    }

    public GameRun Start(params string[] env)
    {
        var psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Game.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
        };
        psi.Environment["GAME_DATA_DIR"] = DataDir;
        if (Server != null)
        {
            psi.Environment["GATE_PORT"] = Server.GatePort.ToString();
            psi.Environment["AUTH_PORT"] = Server.AuthPort.ToString();
            psi.Environment["BUNDLE_SERVER"] = "http://127.0.0.1:" + Server.ContentPort + "/";
            psi.Environment["DMP_HOST"] = "127.0.0.1:" + Server.ContentPort;
        }
        else
        {
            psi.Environment["GATE_PORT"] = "1";
            psi.Environment["BUNDLE_SERVER"] = "http://127.0.0.1:1/";
        }
        foreach (string kv in env) psi.Environment[kv.Split('=')[0]] = kv.Substring(kv.IndexOf('=') + 1);
        m_game = Process.Start(psi);
        m_game.OutputDataReceived += (s, e) => { if (e.Data != null) lock (m_out) m_out.AppendLine(e.Data); };
        m_game.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (m_out) m_out.AppendLine(e.Data); };
        m_game.BeginOutputReadLine();
        m_game.BeginErrorReadLine();
        return this;
    }

    public string Output
    {
        get { lock (m_out) return m_out.ToString(); }
    }

    // Sends a typed command; WaitFor then looks only at what was printed after it.
    public GameRun Send(string command)
    {
        lock (m_out) m_mark = m_out.Length;
        m_game.StandardInput.WriteLine(command);
        m_game.StandardInput.Flush();
        return this;
    }

    // Waits until the output since the last command holds the text; fails with the output otherwise.
    public string WaitFor(string text, int seconds = 30)
    {
        var clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < seconds)
        {
            string since;
            lock (m_out) since = m_out.ToString(m_mark, m_out.Length - m_mark);
            if (since.Contains(text)) return since;
            if (m_game.HasExited) break;
            Thread.Sleep(50);
        }
        throw new Exception("'" + text + "' not seen. Output:\n" + Output);
    }

    // The screen as the `screen` command prints it, after a few frames.
    public string Screen()
    {
        Send("frames 5");
        Send("screen");
        // a command after it marks the end of what the screen printed
        m_game.StandardInput.WriteLine("frames 0");
        m_game.StandardInput.Flush();
        string since = WaitFor("> frames 0");
        return since.Substring(0, since.LastIndexOf("> frames 0"));
    }

    // The screen once it holds each text in turn, looked at again every few frames, as a slow machine may need more of them.
    public string Shows(params string[] texts)
    {
        string screen = null;
        foreach (string text in texts)
        {
            var clock = Stopwatch.StartNew();
            while (!(screen = Screen()).Contains(text))
                if (clock.Elapsed.TotalSeconds > 60) throw new Exception("'" + text + "' not on the screen:\n" + screen);
        }
        return screen;
    }

    // Closes the announcement the lobby opens after a login.
    public GameRun CloseAnnouncement()
    {
        Shows("\nMenuAnnounce\n");
        return Send("send MenuAnnounce OnButtonClickClose");
    }

    // Types the name and password on the login menu and presses login, as the README's login job does.
    public GameRun TypeLogin(string name, string password = "pw")
    {
        foreach (string command in new[] { "frames 10", "type MenuLogin/m_inUserName " + name, "type MenuLogin/m_inPassword " + password,
                                           "send MenuLogin OnBGClicked", "send MenuLogin OnLogin" })
            Send(command);
        return this;
    }

    // Logs the player in as the README's login job does (name and password typed on the login menu) and waits
    // for the lobby state. The server stand-in gets the player first if it doesn't know it: role name = name,
    // guide done.
    public GameRun LogIn(string name, string password = "pw")
    {
        lock (Server.Players)
            if (!Server.Players.ContainsKey(name)) Server.AddPlayer(name, password);
        TypeLogin(name, password).WaitFor("Enter game state GS_Lobby");
        return this;
    }

    // A new player's opening boss battle (the beginner guide after the role is named), played with the README's
    // commands: each step's text, then its touch; it waits for the battle's last step (analytics step 20).
    public GameRun PlayOpeningBattle()
    {
        string[][] steps = {
            new[] { "blocks our way", "click MenuCommonTutorial" },
            new[] { "Drag this maid", "click MenuCommonTutorial/m_clickArea", "click MenuCommonTutorial/m_dropArea" },
            new[] { "first blows", "click MenuCommonTutorial" },
            new[] { "Tap Battle", "click MenuCommonTutorial/m_clickArea" },
            new[] { "too strong", "click MenuCommonTutorial" },
            new[] { "awaken!", "click MenuCommonTutorial" } };
        foreach (string[] step in steps)
        {
            Shows(step[0]);
            for (int i = 1; i < step.Length; i++) Send(step[i]);
        }
        WaitFor("\"tutorial@0\",\"step\":20,", 60);
        return this;
    }

    // Boots the game in this process, as the start command does, with its data in the given temp folder.
    public static void Boot(string dataDir = "game-tests")
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), dataDir));
        Player.Boot();
        Player.Frames(1);
    }

    // Runs frames of the game in this process until done holds; fails with its screen otherwise.
    public static void Until(Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++) Player.Frames(1);
        Assert.True(done(), Player.Run("screen"));
    }

    // The game in this process logs the player in against the server stand-in.
    public static void Connect(server::GameServer.Server server, string name, string password = "pw")
    {
        Singleton<GameDefine>.ins.GATE_PORT = server.GatePort;
        bool loggedIn = false;
        MonoSingleton<WWWConnect>.ins.Connect(name, password, data => loggedIn = data != null, null, null);
        Until(() => loggedIn);
    }

    // The screen of the game in this process, two frames on.
    public static string PlayerScreen()
    {
        Player.Frames(2);
        return Player.Run("screen");
    }

    public void Dispose()
    {
        try
        {
            if (m_game != null && !m_game.HasExited)
            {
                m_game.StandardInput.WriteLine("quit");
                if (!m_game.WaitForExit(5000)) m_game.Kill(true);
            }
        }
        catch (Exception) { }
        Server?.Stop();
        try { Directory.Delete(DataDir, true); } catch (Exception) { }
    }
}
