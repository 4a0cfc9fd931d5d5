// Stand-in for the game's servers: the routes the lobby and its login notices ask (broadcasts, own boss status, friend point exchange, login info).
using System.Collections.Generic;
using SimpleJson;

namespace GameServer
{
    public static class LobbyHandler
    {
        /// <summary>
        /// Push routes of WWWCallback's handlers for these requests.
        /// </summary>
        public const string ON_SOC_BOSS_LIST = "onSocBossList";
        public const string ON_FPEX = "onFPEX";
        public const string ON_LOGIN_INFO = "onLoginInfo";

        /// <summary>
        /// A broadcast (RequestGetBroadcastResp) shown from start for duration seconds, repeat
        /// times in a row, interval seconds after the one before it.
        /// </summary>
        public static JsonObject Broadcast(string content, int start, int duration, int priority = 0, int repeat = 1, int interval = 5)
        {
            return new JsonObject
            {
                { "starttime", start }, { "duration", duration }, { "priority", priority },
                { "interval", interval }, { "repeat", repeat }, { "content", content },
            };
        }

        /// <summary>
        /// connector.entryHandler.getBroadcast {uid} -> {content: the broadcasts of
        /// Server.Broadcasts running now, highest priority first}.
        /// </summary>
        public static JsonObject GetBroadcast(Session session, JsonObject msg)
        {
            int now = Server.Now;
            List<JsonObject> running = session.Game.Broadcasts.FindAll(b => Server.Int(b, "starttime") <= now && now < Server.Int(b, "starttime") + Server.Int(b, "duration"));
            running.Sort((a, b) => Server.Int(b, "priority").CompareTo(Server.Int(a, "priority")));
            JsonArray content = new JsonArray();
            content.AddRange(running);
            return new JsonObject { { "content", content } };
        }

        /// <summary>
        /// area.socbossHandler.getSocBossList {} -> ack, and {bossInfo: [AssistBossInfo]} pushed on
        /// "onSocBossList": the player's own boss, out (nState 1) unless it comes back at
        /// Player.BossRebirthTime. "_c" 500 without a role.
        /// </summary>
        public static JsonObject GetSocBossList(Session session, JsonObject msg)
        {
            Player p = session.Player;
            if (p == null)
                return Server.Error(500);
            JsonObject own = new JsonObject
            {
                { "nPlayerID", p.Id }, { "nPlayerLv", p["lv"] }, { "nCaptainID", p["captain"] }, { "nCaptainLv", 1 },
                { "nCaptainForm", 0 }, { "nLv", 1 }, { "nClone", 0 }, { "nState", p.BossRebirthTime > Server.Now ? 0 : 1 },
                { "nRebirthTime", p.BossRebirthTime }, { "nEndTime", 0 }, { "nBossID", 0 }, { "nCloneID0", 0 },
                { "sPlayerName", p.Profile["name"] },
            };
            session.Push(ON_SOC_BOSS_LIST, new JsonObject { { "bossInfo", new JsonArray { own } } });
            return new JsonObject();
        }

        /// <summary>
        /// area.friendHandler.getFPEX {playerid} -> ack, and {fpEX} pushed on "onFPEX": the friend
        /// points the player's maids earned assisting since it was last asked (Player.FpEx), then 0.
        /// </summary>
        public static JsonObject GetFPEX(Session session, JsonObject msg)
        {
            if (session.Player == null)
                return Server.Error(500);
            session.Push(ON_FPEX, new JsonObject { { "fpEX", session.Player.FpEx } });
            session.Player.FpEx = 0;
            return new JsonObject();
        }

        /// <summary>
        /// area.playerHandler.getLoginInfo {playerid} -> ack, and {maidnpc: {nMaidID, nSucceed,
        /// nFailed}} pushed on "onLoginInfo": the player's PVP guard maid and the defences it won and
        /// lost since it was last asked, which are then cleared.
        /// </summary>
        public static JsonObject GetLoginInfo(Session session, JsonObject msg)
        {
            Player p = session.Player;
            if (p == null)
                return Server.Error(500);
            session.Push(ON_LOGIN_INFO, new JsonObject { { "maidnpc", new JsonObject { { "nMaidID", p.GuardMaid }, { "nSucceed", p.GuardWins }, { "nFailed", p.GuardLosses } } } });
            p.GuardWins = p.GuardLosses = 0;
            return new JsonObject();
        }
    }
}
