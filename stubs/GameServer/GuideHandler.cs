// Stand-in for the game's servers: the area server's beginner guide route.
using SimpleJson;

namespace GameServer
{
    public static class GuideHandler
    {
        /// <summary>
        /// area.playerHandler.setGuideFlag {guideFlag} -> keeps the role's guide progress, acks, and
        /// pushes the changed profile on "onPlayerChange". "_c" 500 before a role exists.
        /// </summary>
        public static JsonObject SetGuideFlag(Session session, JsonObject msg)
        {
            Player player = session.Player;
            if (player == null)
                return Server.Error(500);
            player["guideFlag"] = Server.Int(msg, "guideFlag");
            session.Push(PlayerHandler.ON_PLAYER_CHANGE, new JsonObject { { "uid", player.Id }, { "id", player.Id }, { "profile", new JsonObject { { "guideFlag", player["guideFlag"] } } } });
            return new JsonObject();
        }
    }
}
