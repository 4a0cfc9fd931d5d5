// Stand-in for the game's servers: the store's routes (purchase history, buying items with gold, confirming a Mobage bill).
using System;
using SimpleJson;

namespace GameServer
{
    public static class StoreHandler
    {
        private const int ITEM_TYPE_EXPA_MAID = 12;

        /// <summary>
        /// area.playerHandler.getBuyHistory {type} -> ack, and the history pushed on "onPlayerChange".
        /// </summary>
        public static JsonObject GetBuyHistory(Session session, JsonObject msg)
        {
            if (session.Player == null)
                return Server.Refuse(session, PlayerHandler.ON_PLAYER_CHANGE, 500);
            session.Push(PlayerHandler.ON_PLAYER_CHANGE, Change(session.Player));
            return new JsonObject();
        }

        /// <summary>
        /// area.playerHandler.buy {goodsid, amount}: the Shops row bought amount times for gold; the
        /// change and the history are pushed on "onPlayerChange". Refused as the client refuses:
        /// "_c" 400 unknown goods or amount, 402 too little gold, 403 bag full, 405 the day's VIP
        /// limit, 406 past the roster expansion cap.
        /// </summary>
        public static JsonObject Buy(Session session, JsonObject msg)
        {
            Player player = session.Player;
            if (player == null)
                return Server.Refuse(session, PlayerHandler.ON_PLAYER_CHANGE, 500);
            JsonObject tables = session.Game.Tables();
            JsonObject shop = Server.Row(tables, "Shops", "id", Server.Int(msg, "goodsid"));
            int amount = Server.Int(msg, "amount");
            if (shop == null || amount < 1)
                return Server.Refuse(session, PlayerHandler.ON_PLAYER_CHANGE, 400);
            int itemId = Server.Int(shop, "ItemId");
            JsonObject item = Server.Row(tables, "items", "ItemId", itemId);
            JsonObject expansion = Server.Row(tables, "maidExpansion", "id", itemId);
            JsonObject history = History(player, Server.Int(shop, "id"));
            int cost = Server.Int(shop, "Cost") * amount;
            if (cost > player["gold"])
                return Server.Refuse(session, PlayerHandler.ON_PLAYER_CHANGE, 402);
            if (Server.Int(shop, "buyLimit") == 1 && BoughtToday(history) + amount > VipLimit(tables, shop, player["vip"]))
                return Server.Refuse(session, PlayerHandler.ON_PLAYER_CHANGE, 405);

            JsonObject profile = new JsonObject();
            JsonArray items = null;
            if (item != null && expansion != null && Server.Int(item, "ItemType") == ITEM_TYPE_EXPA_MAID)
            {
                JsonObject attr = (JsonObject)tables["playerAttr"];
                int slots = Server.Int(expansion, "itemSum") * amount;
                if (Server.Int(attr, "maxMaidCount") + Math.Max(0, player["additiveMaidSlot"]) + slots > Server.Int(attr, "expaMaidMax"))
                    return Server.Refuse(session, PlayerHandler.ON_PLAYER_CHANGE, 406);
                player["additiveMaidSlot"] += slots;
                profile["additiveMaidSlot"] = player["additiveMaidSlot"];
            }
            else
            {
                JsonObject owned = Server.Row(player.Items, "configid", itemId);
                int count = (owned == null ? 0 : Server.Int(owned, "amount")) + amount * Math.Max(1, Server.Int(shop, "ItemAmount"));
                int carryLimit = item == null ? 0 : Server.Int(item, "CarryLimit");
                if (carryLimit > 0 && count > carryLimit)
                    return Server.Refuse(session, PlayerHandler.ON_PLAYER_CHANGE, 403);
                if (owned == null)
                {
                    owned = new JsonObject { { "configid", itemId } };
                    player.Items.Add(owned);
                }
                owned["amount"] = count;
                items = new JsonArray { new JsonObject { { "configid", itemId }, { "amount", count } } };
            }
            player["gold"] -= cost;
            profile["gold"] = player["gold"];
            history["dailyPurchaseAmount"] = BoughtToday(history) + amount;
            history["lastPurchaseTime"] = Server.Now;
            JsonObject change = Change(player);
            change["profile"] = profile;
            if (items != null)
                change["items_add"] = items;
            session.Push(PlayerHandler.ON_PLAYER_CHANGE, change);
            return new JsonObject();
        }

        /// <summary>
        /// area.mobageHandler.confirmBilling {bankTransaction (MobageTransactionData as JSON text),
        /// oauthTokens}: credits the gold of the packs bought, at the server's own prices, once per
        /// transaction and only when the billing service (Server.BillingPaid) says it was paid; the
        /// gold is pushed on "onPlayerChange". "_c" 400 unreadable or unknown packs, 402 unpaid,
        /// 409 already credited.
        /// </summary>
        public static JsonObject ConfirmBilling(Session session, JsonObject msg)
        {
            Player player = session.Player;
            if (player == null)
                return Server.Refuse(session, PlayerHandler.ON_PLAYER_CHANGE, 500);
            JsonObject tx = SimpleJson.SimpleJson.DeserializeObject(Server.Str(msg, "bankTransaction") ?? "null") as JsonObject;
            string id = tx == null ? null : Server.Str(tx, "id");
            if (id == null || !(tx["items"] is JsonArray))
                return Server.Refuse(session, PlayerHandler.ON_PLAYER_CHANGE, 400);
            if (!session.Game.BillingPaid(id))
                return Server.Refuse(session, PlayerHandler.ON_PLAYER_CHANGE, 402);
            if (session.Game.Billed.Contains(id))
                return Server.Refuse(session, PlayerHandler.ON_PLAYER_CHANGE, 409);
            JsonObject tables = session.Game.Tables();
            int gold = 0;
            foreach (object o in (JsonArray)tx["items"])
            {
                JsonObject bought = o as JsonObject;
                JsonObject pack = bought == null || !(bought["item"] is JsonObject) ? null
                    : Server.Row(tables, "itemsInPurcase", "id", Convert.ToInt32(Server.Str((JsonObject)bought["item"], "id")));
                if (pack == null)
                    return Server.Refuse(session, PlayerHandler.ON_PLAYER_CHANGE, 400);
                gold += Server.Int(pack, "mCost") * Server.Int(bought, "quantity");
            }
            session.Game.Billed.Add(id);
            player["gold"] += gold;
            player["goldrealin"] += gold;
            JsonObject change = Change(player);
            change["profile"] = new JsonObject { { "gold", player["gold"] }, { "goldrealin", player["goldrealin"] } };
            session.Push(PlayerHandler.ON_PLAYER_CHANGE, change);
            return new JsonObject();
        }

        /// <summary>
        /// A change push for the player carrying the store history, today's amounts only.
        /// </summary>
        private static JsonObject Change(Player player)
        {
            JsonArray history = new JsonArray();
            foreach (JsonObject h in player.Purchases)
                history.Add(new JsonObject { { "id", h["id"] }, { "lastPurchaseTime", h["lastPurchaseTime"] }, { "dailyPurchaseAmount", BoughtToday(h) } });
            return new JsonObject { { "uid", player.Id }, { "id", player.Id }, { "purchaseHistory", history } };
        }

        private static JsonObject History(Player player, int shopId)
        {
            JsonObject h = Server.Row(player.Purchases, "id", shopId);
            if (h == null)
            {
                h = new JsonObject { { "id", shopId }, { "lastPurchaseTime", 0 }, { "dailyPurchaseAmount", 0 } };
                player.Purchases.Add(h);
            }
            return h;
        }

        private static int BoughtToday(JsonObject history)
        {
            bool today = Server.Int(history, "lastPurchaseTime") / 86400 == Server.Now / 86400;
            return today ? Server.Int(history, "dailyPurchaseAmount") : 0;
        }

        /// <summary>
        /// The day's limit of the player's VIP level (capped at the top level), 10 past VIP10.
        /// </summary>
        private static int VipLimit(JsonObject tables, JsonObject shop, int vip)
        {
            JsonArray levels = (JsonArray)tables["vipConfigures"];
            int top = levels.Count == 0 ? 0 : Server.Int((JsonObject)levels[levels.Count - 1], "Id");
            int lv = Math.Min(vip, top);
            return lv >= 0 && lv <= 10 ? Server.Int(shop, "vip" + lv + "Limit") : 10;
        }
    }
}
