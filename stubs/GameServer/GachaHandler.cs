// Stand-in for the game's servers: the gacha route, which draws maids for tickets, gold or friend points.
using System;
using SimpleJson;

namespace GameServer
{
    public static class GachaHandler
    {
        private static readonly Random s_random = new Random();

        /// <summary>
        /// area.playerHandler.gacha {hunterid, type: count} -> acks, and pushes the spent points and
        /// the new maids on "onPlayerChange". The price is the hunters row's Price a draw, in its
        /// CoinType (4 gold, 5 friend points, 6 tickets); each maid is drawn from the maids table,
        /// and ten draws of a HunterType 0 hunter give one more (the client keeps 11 slots free).
        /// Bits of lastMysteryGachaTime: 1 the free draw (hunter 5) is used today (Player.FreeDrawDay),
        /// 2 the hunter 4 draw is taken, at the time the other bits keep. Refused on the push too:
        /// "_c" 500 without a role, 400 for an unknown hunter or a count outside 1..10, 900/901/902
        /// when friend points, tickets or gold fall short, 903 when today's free draw is used or the
        /// hunter 4 draw was less than a day ago.
        /// </summary>
        public static JsonObject Gacha(Session session, JsonObject msg)
        {
            Player player = session.Player;
            if (player == null)
                return Server.Refuse(session, PlayerHandler.ON_PLAYER_CHANGE, 500);
            JsonObject tables = session.Game.Tables();
            int hunterId = Server.Int(msg, "hunterid");
            int count = Server.Int(msg, "type");
            JsonObject hunter = Server.Row(tables, "hunters", "id", hunterId);
            if (hunter == null || count < 1 || count > 10)
                return Server.Refuse(session, PlayerHandler.ON_PLAYER_CHANGE, 400);

            int coinType = Server.Int(hunter, "CoinType");
            string coin = coinType == 5 ? "FP" : coinType == 6 ? "gachaticket" : "gold";
            int cost = Server.Int(hunter, "Price") * count;
            if (player[coin] < cost)
                return Server.Refuse(session, PlayerHandler.ON_PLAYER_CHANGE, coinType == 5 ? 900 : coinType == 6 ? 901 : 902);
            int last = player.LastMysteryGachaTime();
            if (hunterId == 5 && (last & 1) != 0 || hunterId == 4 && Server.Now - (last & ~3) < 86400)
                return Server.Refuse(session, PlayerHandler.ON_PLAYER_CHANGE, 903);

            player[coin] -= cost;
            JsonObject profile = new JsonObject { { coin, player[coin] } };
            if (hunterId == 5 || hunterId == 4)
            {
                player["lastMysteryGachaTime"] = hunterId == 5 ? last | 1 : (Server.Now & ~3) | (last & 1) | 2;
                if (hunterId == 5)
                    player.FreeDrawDay = DateTime.Now.Date;
                profile["lastMysteryGachaTime"] = player["lastMysteryGachaTime"];
            }

            JsonArray pool = (JsonArray)tables["maids"];
            long nextId = player.NextMaidId();
            JsonArray added = new JsonArray();
            int drawn = count == 10 && Server.Int(hunter, "HunterType") == 0 ? 11 : count;
            for (int i = 0; i < drawn; i++)
            {
                JsonObject maid = new JsonObject { { "id", nextId + i }, { "configid", Server.Int((JsonObject)pool[s_random.Next(pool.Count)], "id") }, { "lv", 1 } };
                player.Maids.Add(maid);
                added.Add(maid);
            }
            session.Push(PlayerHandler.ON_PLAYER_CHANGE, new JsonObject { { "uid", player.Id }, { "id", player.Id }, { "profile", profile }, { "maids_add", added } });
            return new JsonObject();
        }
    }
}
