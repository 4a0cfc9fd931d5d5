// Stand-in for the game's servers: the area server's achievement routes (claim flags, claiming a reward).
using System;
using System.Collections.Generic;
using System.Text;
using SimpleJson;

namespace GameServer
{
    /// <summary>
    /// Rows come from achievementConfigure / achievementRewardIndexConfigure in
    /// Resources/ConfigureSource.json. A row's claim is a bit (1 &lt;&lt; ID) in the profile's
    /// achievementFlag0 (daily rows, SubType 1, cleared each day) or achievementFlag1 (achievements).
    /// </summary>
    public static class AchieveHandler
    {
        public const string ON_LIST = "onAchievementList";
        public const string ON_REWARD = "onAchievementReward";

        /// <summary>
        /// Profile fields of the reward types (ERewardType); type 1 pays an item.
        /// </summary>
        internal static readonly Dictionary<int, string> RewardFields = new Dictionary<int, string>
        {
            { 3, "money" }, { 4, "gold" }, { 5, "FP" }, { 6, "gachaticket" }, { 15, "AP" }, { 16, "BP" },
        };

        /// <summary>
        /// area.achieveHandler.getAchievementList {} -> ack, and {flags} pushed on "onAchievementList":
        /// one digit per ID from 1, 0 not reached, 1 claimable, 2 claimed.
        /// </summary>
        public static JsonObject GetAchievementList(Session session, JsonObject msg)
        {
            if (session.Player == null)
                return Server.Error(500);
            JsonArray rows = (JsonArray)session.Game.Tables()["achievementConfigure"];
            int last = 0;
            foreach (JsonObject row in rows)
                last = Math.Max(last, Server.Int(row, "ID"));
            StringBuilder flags = new StringBuilder();
            for (int id = 1; id <= last; id++)
                flags.Append(Flag(session.Player, Server.Row(rows, "ID", id)));
            session.Push(ON_LIST, new JsonObject { { "flags", flags.ToString() } });
            return new JsonObject();
        }

        /// <summary>
        /// area.achieveHandler.getAchievementReward {nID} -> ack; a claimable row is marked claimed
        /// and its rewards paid, pushed on "onAchievementReward" as a player change. A claimed row
        /// gets "_c" 409 in the push, one not reached 400.
        /// </summary>
        public static JsonObject GetAchievementReward(Session session, JsonObject msg)
        {
            Player player = session.Player;
            if (player == null)
                return Server.Error(500);
            JsonObject tables = session.Game.Tables();
            JsonObject row = Server.Row(tables, "achievementConfigure", "ID", Server.Int(msg, "nID"));
            int flag = Flag(player, row);
            if (flag != 1)
            {
                session.Push(ON_REWARD, Server.Error(flag == 2 ? 409 : 400));
                return new JsonObject();
            }
            string claims = ClaimField(player, row);
            player[claims] |= 1 << Server.Int(row, "ID");
            JsonObject profile = new JsonObject { { claims, player[claims] } };
            JsonArray items = new JsonArray();
            JsonObject reward = Server.Row(tables, "achievementRewardIndexConfigure", "ID", Server.Int(row, "RewardID"));
            for (int i = 0; reward != null && i < 3; i++)
            {
                int type = Server.Int(reward, "Reward" + i + "Type");
                int value = Server.Int(reward, "Reward" + i + "Value");
                if (type == -1)
                    continue;
                if (type == 1)
                {
                    items.Add(AddItem(player, Server.Int(reward, "RewardItem" + i + "Id"), value));
                    continue;
                }
                string field = RewardFields[type];
                player[field] += value;
                profile[field] = player[field];
            }
            session.Push(ON_REWARD, new JsonObject { { "uid", player.Id }, { "id", player.Id }, { "profile", profile }, { "items_mod", items } });
            return new JsonObject();
        }

        /// <summary>
        /// 2 claimed; else 1 when reached: a timed daily (SingleMode 1) from hour Parameter1 to before
        /// Parameter2, a level row (SingleMode 2) at level Parameter1, the monthly reward (ID 3) while the
        /// month card runs, any other at Parameter1 maids.
        /// </summary>
        private static int Flag(Player player, JsonObject row)
        {
            if (row == null)
                return 0;
            if ((player[ClaimField(player, row)] & (1 << Server.Int(row, "ID"))) != 0)
                return 2;
            int p1 = Server.Int(row, "Parameter1");
            int hour = DateTime.Now.Hour;
            bool reached;
            switch (Server.Int(row, "SingleMode"))
            {
                case 1: reached = p1 <= hour && hour < Server.Int(row, "Parameter2"); break;
                case 2: reached = player["lv"] >= p1; break;
                default: reached = Server.Int(row, "ID") == 3 ? player["monthly"] > Server.Now : player.Maids.Count >= p1; break;
            }
            return reached ? 1 : 0;
        }

        /// <summary>
        /// The profile field that holds the row's claim; the daily claims are cleared on a new day.
        /// </summary>
        private static string ClaimField(Player player, JsonObject row)
        {
            if (Server.Int(row, "SubType") != 1)
                return "achievementFlag1";
            if (player.DailyClaimDay != DateTime.Now.Date)
            {
                player.DailyClaimDay = DateTime.Now.Date;
                player["achievementFlag0"] = 0;
            }
            return "achievementFlag0";
        }

        internal static JsonObject AddItem(Player player, int configid, int amount)
        {
            JsonObject item = Server.Row(player.Items, "configid", configid);
            if (item == null)
            {
                item = new JsonObject { { "configid", configid }, { "amount", 0 } };
                player.Items.Add(item);
            }
            item["amount"] = Server.Int(item, "amount") + amount;
            return new JsonObject { { "configid", configid }, { "amount", item["amount"] } };
        }
    }
}
