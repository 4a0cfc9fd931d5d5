// Stand-in for the game's servers: the area server's alchemy routes (the player's pots).
using SimpleJson;

namespace GameServer
{
    public static class AlchemyHandler
    {
        /// <summary>
        /// area.alchemyHandler.getAlchemyInfo {potId} -> ack, and that pot of the player's (every pot
        /// for potId 0) pushed on "onPlayerChange" as {uid, id, pots}. "_c" 500 before a role exists,
        /// 404 for a pot the player has not got.
        /// </summary>
        public static JsonObject GetAlchemyInfo(Session session, JsonObject msg)
        {
            if (session.Player == null)
                return Server.Error(500);
            int potId = Server.Int(msg, "potId");
            JsonArray pots = new JsonArray();
            foreach (JsonObject pot in session.Player.Pots)
            {
                if (potId == 0 || Server.Int(pot, "id") == potId)
                    pots.Add(pot);
            }
            if (pots.Count == 0)
                return Server.Error(404);
            session.Push(PlayerHandler.ON_PLAYER_CHANGE, new JsonObject { { "uid", session.Player.Id }, { "id", session.Player.Id }, { "pots", pots } });
            return new JsonObject();
        }
    }
}
