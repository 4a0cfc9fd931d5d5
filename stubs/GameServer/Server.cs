// Stand-in for the game's servers: starts the gate, connector, auth and content servers and keeps the route table and player state.
using System;
using System.Collections.Generic;
using System.IO;
using SimpleJson;

namespace GameServer
{
    /// <summary>
    /// Tests start it in-process: new Server().Start() picks free loopback ports, read back from
    /// GatePort, ConnectorPort, AuthPort and ContentPort. Settings are fields, set before Start.
    /// </summary>
    public class Server
    {
        /// <summary>
        /// The hint flag (E_HintType.MaidCountMax) sent as "_n" while the player's maids fill the roster.
        /// </summary>
        public const uint MAID_COUNT_MAX = 1 << 8;

        public string Version = "1.4.0";
        public string ContentDir = RepoPath("stubs/GameServer/content");
        public string ResourcesDir = RepoPath("Resources");

        /// <summary>
        /// Route -> handler. A handler gets the session and the request body and returns the ack;
        /// "_c" 200 and "_t" are added to the ack when it has none. Handlers run one at a time.
        /// </summary>
        public readonly Dictionary<string, Func<Session, JsonObject, JsonObject>> Routes = new Dictionary<string, Func<Session, JsonObject, JsonObject>>();

        /// <summary>
        /// Players by account name; OAuth tokens the auth server issued (temporary token -> secret,
        /// access token -> oauth2 token).
        /// </summary>
        public readonly Dictionary<string, Player> Players = new Dictionary<string, Player>();
        public readonly Dictionary<string, string> TempTokens = new Dictionary<string, string>();
        public readonly Dictionary<string, string> AccessTokens = new Dictionary<string, string>();

        /// <summary>
        /// The broadcasts the ticker shows (LobbyHandler.Broadcast), a welcome for a week from the start.
        /// </summary>
        public readonly List<JsonObject> Broadcasts = new List<JsonObject> { LobbyHandler.Broadcast("Welcome! The server is open.", Now, 7 * 86400) };

        /// <summary>
        /// Asks the billing service whether a transaction was paid. Its stand-in (stubs/Mobage) runs
        /// in the game's process, out of reach, so every bill counts unpaid unless a test running the
        /// game in its own process sets this to MobageBankDebit.IsPaid. Billed: the transactions
        /// already credited.
        /// </summary>
        public Func<string, bool> BillingPaid = id => false;
        public readonly HashSet<string> Billed = new HashSet<string>();

        private readonly PomeloServer m_gate;
        private readonly PomeloServer m_connector;
        private readonly PomeloServer m_auth;
        private readonly ContentServer m_content;

        public Server()
        {
            m_gate = new PomeloServer(this, "gate.");
            m_connector = new PomeloServer(this, "connector.", "area.");
            m_auth = new PomeloServer(this, "auth.");
            m_content = new ContentServer(this);

            Routes["gate.gateHandler.queryconnector"] = GateHandler.QueryConnector;
            Routes["connector.entryHandler.entry"] = EntryHandler.Entry;
            Routes["area.playerHandler.getPlayerInfo"] = PlayerHandler.GetPlayerInfo;
            Routes["area.playerHandler.createRole"] = PlayerHandler.CreateRole;
            Routes["area.playerHandler.setGuideFlag"] = GuideHandler.SetGuideFlag;
            Routes["connector.entryHandler.getBroadcast"] = LobbyHandler.GetBroadcast;
            Routes["area.friendHandler.getFPEX"] = LobbyHandler.GetFPEX;
            Routes["area.playerHandler.getLoginInfo"] = LobbyHandler.GetLoginInfo;
            Routes["area.playerHandler.gacha"] = GachaHandler.Gacha;
            Routes["area.achieveHandler.getAchievementList"] = AchieveHandler.GetAchievementList;
            Routes["area.achieveHandler.getAchievementReward"] = AchieveHandler.GetAchievementReward;
            Routes["area.alchemyHandler.getAlchemyInfo"] = AlchemyHandler.GetAlchemyInfo;
            Routes["auth.mobageHandler.requestTempToken"] = AuthHandler.RequestTempToken;
            Routes["auth.mobageHandler.requestTokenCredential"] = AuthHandler.RequestTokenCredential;
            Routes["area.socbossHandler.getSocBossList"] = BossHandler.GetSocBossList;
            Routes["area.socbossHandler.getKiller"] = BossHandler.GetKiller;
            Routes["area.socbossHandler.attack"] = BossHandler.Attack;
            Routes["area.socbossHandler.forceRebirth"] = BossHandler.ForceRebirth;
            Routes["area.socbossHandler.getAttackReward"] = BossHandler.GetAttackReward;
            Routes["area.playerHandler.getBuyHistory"] = StoreHandler.GetBuyHistory;
            Routes["area.playerHandler.buy"] = StoreHandler.Buy;
            Routes["area.mobageHandler.confirmBilling"] = StoreHandler.ConfirmBilling;
        }

        public int GatePort { get { return m_gate.Port; } }
        public int ConnectorPort { get { return m_connector.Port; } }
        public int AuthPort { get { return m_auth.Port; } }
        public int ContentPort { get { return m_content.Port; } }

        public static int Now { get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

        /// <summary>
        /// Port 0 picks a free port.
        /// </summary>
        public void Start(int gatePort = 0, int connectorPort = 0, int authPort = 0, int contentPort = 0)
        {
            m_gate.Start(gatePort);
            m_connector.Start(connectorPort);
            m_auth.Start(authPort);
            m_content.Start(contentPort);
        }

        public void Stop()
        {
            m_gate.Stop();
            m_connector.Stop();
            m_auth.Stop();
            m_content.Stop();
        }

        /// <summary>
        /// A known player: its role (named as the account) exists and its guide is done, which leaves
        /// it a maid as captain (the maid table's first).
        /// </summary>
        public Player AddPlayer(string name, string pwd)
        {
            lock (Players)
            {
                Player player = new Player(10001 + Players.Count, name, pwd, name, 1);
                player["guideFlag"] = 1;
                JsonObject maid = (JsonObject)((JsonArray)Tables()["maids"])[0];
                player.Maids.Add(new JsonObject { { "id", 1 }, { "configid", maid["id"] }, { "lv", 1 } });
                player["captain"] = 1;
                Players[name] = player;
                return player;
            }
        }

        internal JsonObject Handle(Session session, string route, JsonObject msg)
        {
            Func<Session, JsonObject, JsonObject> handler;
            JsonObject ack;
            lock (Players)
            {
                try
                {
                    ack = Routes.TryGetValue(route, out handler) && session.Listener.Serves(route) ? handler(session, msg) : Error(404);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(route + ": " + e);
                    ack = Error(500);
                }
                if (!ack.ContainsKey("_c"))
                    ack["_c"] = 200;
                ack["_t"] = Now;
                if (session.Player != null)
                    ack["_n"] = session.Player.Maids.Count >= Int((JsonObject)Tables()["playerAttr"], "maxMaidCount") + Math.Max(0, session.Player["additiveMaidSlot"]) ? MAID_COUNT_MAX : 0u;
            }
            return ack;
        }

        public static JsonObject Error(int code)
        {
            return new JsonObject { { "_c", code } };
        }

        /// <summary>
        /// A refusal goes out on the route's push too, as the client waits for both before it
        /// reads the ack's code.
        /// </summary>
        public static JsonObject Refuse(Session session, string route, int code)
        {
            session.Push(route, Error(code));
            return Error(code);
        }

        public static string Str(JsonObject msg, string key)
        {
            object value;
            return msg.TryGetValue(key, out value) && value != null ? Convert.ToString(value) : null;
        }

        public static int Int(JsonObject msg, string key)
        {
            object value;
            return msg.TryGetValue(key, out value) && value != null ? Convert.ToInt32(value) : 0;
        }

        /// <summary>
        /// The design tables, from the readable source Configure.bytes is made from.
        /// </summary>
        internal JsonObject Tables()
        {
            return (JsonObject)SimpleJson.SimpleJson.DeserializeObject(File.ReadAllText(Path.Combine(ResourcesDir, "ConfigureSource.json")));
        }

        internal static JsonObject Row(JsonObject tables, string table, string key, int value)
        {
            return Row((JsonArray)tables[table], key, value);
        }

        internal static JsonObject Row(JsonArray rows, string key, int value)
        {
            foreach (object row in rows)
                if (row is JsonObject r && Int(r, key) == value)
                    return r;
            return null;
        }

        /// <summary>
        /// A path in the repository, found by walking up from the program and the working folder.
        /// </summary>
        private static string RepoPath(string relative)
        {
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    if (Directory.Exists(Path.Combine(dir.FullName, "stubs", "GameServer")))
                        return Path.Combine(dir.FullName, relative);
                }
            }
            return Path.GetFullPath(relative);
        }
    }
}
