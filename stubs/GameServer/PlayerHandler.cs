// Stand-in for the game's servers: the area server's player routes (player info, role creation).
using SimpleJson;

namespace GameServer
{
    public static class PlayerHandler
    {
        /// <summary>
        /// The push route of WWWCallback's handler that takes a whole player {_c, _t, player}.
        /// </summary>
        public const string ON_PLAYER = "onPlayer";

        /// <summary>
        /// The push route of WWWCallback's handler that takes a change {_c, _t, uid, id, ...} (RespPlayerChange).
        /// </summary>
        public const string ON_PLAYER_CHANGE = "onPlayerChange";

        /// <summary>
        /// area.playerHandler.getPlayerInfo {uid, frommobage, ostype} -> ack, and the player pushed
        /// on "onPlayer". "_c" 500 before a role exists.
        /// </summary>
        public static JsonObject GetPlayerInfo(Session session, JsonObject msg)
        {
            if (session.Player == null)
                return Server.Refuse(session, ON_PLAYER, 500);
            session.Push(ON_PLAYER, new JsonObject { { "player", session.Player.ToJson() } });
            return new JsonObject();
        }

        /// <summary>
        /// area.playerHandler.createRole {playername, avatarid, frommobage, ostype} -> creates the
        /// role of the account that entered, acks, and pushes it on "onPlayer". "_c" 500 without
        /// entry, 409 when the account has a role, 400 for an empty name.
        /// </summary>
        public static JsonObject CreateRole(Session session, JsonObject msg)
        {
            if (session.Name == null)
                return Server.Refuse(session, ON_PLAYER, 500);
            if (session.Player != null || session.Game.Players.ContainsKey(session.Name))
                return Server.Refuse(session, ON_PLAYER, 409);
            string roleName = Server.Str(msg, "playername");
            if (string.IsNullOrEmpty(roleName))
                return Server.Refuse(session, ON_PLAYER, 400);
            Player player = new Player(10001 + session.Game.Players.Count, session.Name, session.Pwd, roleName, Server.Int(msg, "avatarid"));
            player.InGuide = true;
            session.Game.Players.Add(player.Name, player);
            session.Player = player;
            session.Push(ON_PLAYER, new JsonObject { { "player", player.ToJson() } });
            return new JsonObject();
        }
    }
}
