// Stand-in for the game's servers: runs the gate, connector, auth and content servers until killed or "quit" on stdin.
using System;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Settings come as NAME=value arguments or environment variables: GATE_PORT (13010),
    /// CONNECTOR_PORT (13011), AUTH_PORT (13012), CONTENT_PORT (18080), SERVER_VERSION (1.4.0),
    /// CONTENT_DIR and RESOURCES_DIR (the repository's stubs/GameServer/content and Resources), PLAYERS (known
    /// players to start with: name:password[:level],..., level 1 when not given), GOLD (the gold they start
    /// with, else a new role's), MONTH_CARD (those of them holding the month card, for 30 days or as
    /// many as given: name[:days],...), FP_EX (friend points they earned assisting: name:points,...),
    /// GUARD (their PVP guard and its defences since the last login: name:battlenpc id:won:lost,...).
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Server server = new Server();
            server.Version = Setting(args, "SERVER_VERSION") ?? server.Version;
            server.ContentDir = Setting(args, "CONTENT_DIR") ?? server.ContentDir;
            server.ResourcesDir = Setting(args, "RESOURCES_DIR") ?? server.ResourcesDir;
            foreach (string[] p in Entries(args, "PLAYERS"))
            {
                Player known = server.AddPlayer(p[0], p[1]);
                known["lv"] = p.Length > 2 ? int.Parse(p[2]) : 1;
                if (Setting(args, "GOLD") != null)
                    known["gold"] = int.Parse(Setting(args, "GOLD"));
            }
            foreach (string[] p in Entries(args, "MONTH_CARD"))
                server.Players[p[0]]["monthly"] = Server.Now + (p.Length > 1 ? int.Parse(p[1]) : 30) * 86400;
            foreach (string[] p in Entries(args, "FP_EX"))
                server.Players[p[0]].FpEx = int.Parse(p[1]);
            foreach (string[] p in Entries(args, "GUARD"))
            {
                Player guarded = server.Players[p[0]];
                guarded.GuardMaid = int.Parse(p[1]);
                guarded.GuardWins = int.Parse(p[2]);
                guarded.GuardLosses = int.Parse(p[3]);
            }
            server.Start(Port(args, "GATE_PORT", 13010), Port(args, "CONNECTOR_PORT", 13011),
                Port(args, "AUTH_PORT", 13012), Port(args, "CONTENT_PORT", 18080));
            Console.WriteLine("GameServer {0}: gate {1}, connector {2}, auth {3}, content http://127.0.0.1:{4}/",
                server.Version, server.GatePort, server.ConnectorPort, server.AuthPort, server.ContentPort);

            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
            }
            if (line == null)
                Thread.Sleep(Timeout.Infinite);
            server.Stop();
        }

        private static string Setting(string[] args, string name)
        {
            foreach (string arg in args)
            {
                if (arg.StartsWith(name + "=", StringComparison.Ordinal))
                    return arg.Substring(name.Length + 1);
            }
            return Environment.GetEnvironmentVariable(name);
        }

        /// <summary>
        /// A list setting's entries, each split at ':'.
        /// </summary>
        private static string[][] Entries(string[] args, string name)
        {
            return Array.ConvertAll((Setting(args, name) ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries), e => e.Split(':'));
        }

        private static int Port(string[] args, string name, int port)
        {
            string value = Setting(args, name);
            return string.IsNullOrEmpty(value) ? port : int.Parse(value);
        }
    }
}
