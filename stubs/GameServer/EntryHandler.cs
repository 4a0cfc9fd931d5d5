// Stand-in for the game's servers: the connector's entry route, which logs an account in.
using SimpleJson;

namespace GameServer
{
    public static class EntryHandler
    {
        public const int STAGE_CREATE_PLAYER = 7002;
        public const int STAGE_LOBBY = 7004;
        public const int STAGE_GUIDE_NOT_COMPLETED = 7009;

        /// <summary>
        /// connector.entryHandler.entry {name, pwd, clientVersion, guid} -> "_s": 7002 for an
        /// account with no role yet, 7009 for a role made in this run that has not reached the
        /// lobby (Player.InGuide), else 7004, the stored stage. A wrong password gives "_c" 401.
        /// </summary>
        public static JsonObject Entry(Session session, JsonObject msg)
        {
            string name = Server.Str(msg, "name");
            string pwd = Server.Str(msg, "pwd");
            if (string.IsNullOrEmpty(name))
                return Server.Error(500);
            Player player;
            session.Game.Players.TryGetValue(name, out player);
            if (player != null && player.Pwd != pwd)
                return Server.Error(401);
            session.Login(name, pwd, player);
            int stage = player == null ? STAGE_CREATE_PLAYER : player.InGuide ? STAGE_GUIDE_NOT_COMPLETED : STAGE_LOBBY;
            return new JsonObject { { "_s", stage } };
        }
    }
}
