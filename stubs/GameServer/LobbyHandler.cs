// Stand-in for the game's servers: the routes the lobby and its login notices ask (broadcasts, friend point exchange, login info).
using System.Collections.Generic;
using SimpleJson;

namespace GameServer
{
    public static class LobbyHandler
    {
        /// <summary>
        /// Push routes of WWWCallback's handlers for these requests.
        /// </summary>
        public const string ON_FPEX = "onFPEX";
        public const string ON_LOGIN_INFO = "onLoginInfo";

        /// <summary>
        /// A broadcast (RequestGetBroadcastResp) shown once from start for duration seconds.
        /// </summary>
        public static JsonObject Broadcast(string content, int start, int duration)
        {
            return new JsonObject
            {
                { "starttime", start }, { "duration", duration }, { "priority", 0 },
                { "interval", 5 }, { "repeat", 1 }, { "content", content },
            };
        }

        /// <summary>
        /// connector.entryHandler.getBroadcast {uid} -> {content: the broadcasts of
        /// Server.Broadcasts running now}. The lobby's first request: the role's guide is through.
        /// </summary>
        public static JsonObject GetBroadcast(Session session, JsonObject msg)
        {
            if (session.Player != null)
                session.Player.InGuide = false;
            int now = Server.Now;
            List<JsonObject> running = session.Game.Broadcasts.FindAll(b => Server.Int(b, "starttime") <= now && now < Server.Int(b, "starttime") + Server.Int(b, "duration"));
            JsonArray content = new JsonArray();
            content.AddRange(running);
            return new JsonObject { { "content", content } };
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
