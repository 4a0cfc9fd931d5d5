// Stand-in for the game's servers: the area server's assist-boss routes (the boss list, attacks, killers, forced revives, rewards).
using System;
using System.Collections.Generic;
using SimpleJson;

namespace GameServer
{
    /// <summary>
    /// A player's assist boss. State 0 has appeared, 1 is hurt, 2 is killed (its rewards wait),
    /// 3 is reviving after its owner took the reward. Killed at level n, it comes back at n + 1.
    /// </summary>
    public class Boss
    {
        public int Lv = 1;
        public int BossId;
        public int Hp;
        public int State;
        public int RebirthTime;
        public int EndTime;
        public int ForcedDay;
        public int ForcedCount;
        public readonly Dictionary<int, long> Killers = new Dictionary<int, long>();
        public readonly Dictionary<int, HashSet<long>> Attackers = new Dictionary<int, HashSet<long>>();
        public readonly Dictionary<int, HashSet<long>> Claimed = new Dictionary<int, HashSet<long>>();
    }

    public static class BossHandler
    {
        public const string ON_LIST = "onSocBossList";
        public const string ON_KILLER = "onSocBossKiller";
        public const string ON_ATTACK = "onSocBossAttack";
        public const string ON_REBIRTH = "onSocBossRebirth";
        public const string ON_REWARD = "onSocBossReward";

        public const int ERR_GONE = 910;        // no such boss, or not in the state or level asked
        public const int ERR_SP = 911;
        public const int ERR_ITEM = 912;
        public const int ERR_GOLD = 913;
        public const int ERR_FORCED_TODAY = 914;
        public const int ERR_CLAIMED = 915;
        public const int ERR_NO_REWARD = 916;

        public const int REBIRTH_SECONDS = 1800;
        private const int ITEM_ATTACK = 18, ITEM_CHARGE = 19;

        /// <summary>
        /// area.socbossHandler.getSocBossList {} -> the bosses of every player with a role (the
        /// asker's among them), pushed on "onSocBossList" as {bossInfo: [AssistBossInfo]}.
        /// </summary>
        public static JsonObject GetSocBossList(Session session, JsonObject msg)
        {
            if (session.Player == null)
                return Server.Refuse(session, ON_LIST, 500);
            JsonObject tables = session.Game.Tables();
            JsonArray list = new JsonArray();
            foreach (Player p in session.Game.Players.Values)
            {
                Boss boss = Of(p, tables);
                JsonObject captain = Captain(p, tables);
                list.Add(new JsonObject
                {
                    { "nPlayerID", p.Id }, { "nPlayerLv", p["lv"] }, { "sPlayerName", Server.Str(p.Profile, "name") },
                    { "nCaptainID", captain["configid"] }, { "nCaptainLv", captain["lv"] }, { "nCaptainForm", captain["form"] },
                    { "nLv", boss.Lv }, { "nClone", 0 }, { "nState", boss.State }, { "nRebirthTime", boss.RebirthTime },
                    { "nEndTime", boss.EndTime }, { "nBossID", boss.BossId }, { "nCloneID0", 0 },
                });
            }
            session.Push(ON_LIST, new JsonObject { { "bossInfo", list } });
            return new JsonObject();
        }

        /// <summary>
        /// area.socbossHandler.getKiller {nID, nLv} -> who killed nID's boss at level nLv, pushed as
        /// a FriendInfo on "onSocBossKiller".
        /// </summary>
        public static JsonObject GetKiller(Session session, JsonObject msg)
        {
            Player owner = Find(session, Server.Int(msg, "nID"));
            long killerId;
            if (session.Player == null || owner == null || !Of(owner, session.Game.Tables()).Killers.TryGetValue(Server.Int(msg, "nLv"), out killerId))
                return Server.Refuse(session, ON_KILLER, ERR_GONE);
            Player killer = Find(session, killerId);
            JsonObject captain = Captain(killer, session.Game.Tables());
            session.Push(ON_KILLER, new JsonObject
            {
                { "nDBID", killer.Id }, { "nLv", killer["lv"] }, { "nPKWin", killer["pkWin"] }, { "nPKLose", killer["pkLose"] },
                { "nConfigID", captain["configid"] }, { "nCaptainLv", captain["lv"] }, { "nForm", captain["form"] }, { "nSCCount", 0 },
                { "nLastLogin", Server.Now }, { "bFriend", true }, { "alchemyState", 0 }, { "nFriendCount", 0 },
                { "sName", Server.Str(killer.Profile, "name") },
            });
            return new JsonObject();
        }

        /// <summary>
        /// area.socbossHandler.attack {nType, nBossFrom, nBossLv}: type 0 spends 1 SP, 2 (charge)
        /// 3 SP, 1 an attack item, 3 a charge item. A hit takes 1000 + 100 per attacker level from
        /// the boss, three times that for a charge; the last hit kills it. The change is pushed on
        /// "onSocBossAttack".
        /// </summary>
        public static JsonObject Attack(Session session, JsonObject msg)
        {
            Player player = session.Player;
            Player owner = Find(session, Server.Int(msg, "nBossFrom"));
            JsonObject tables = session.Game.Tables();
            Boss boss = owner == null ? null : Of(owner, tables);
            if (player == null || boss == null || boss.State > 1 || boss.Lv != Server.Int(msg, "nBossLv"))
                return Server.Refuse(session, ON_ATTACK, ERR_GONE);
            int type = Server.Int(msg, "nType");
            JsonObject change = Change(player);
            if (type == 0 || type == 2)
            {
                int cost = type == 0 ? 1 : 3;
                if (player["SP"] < cost)
                    return Server.Refuse(session, ON_ATTACK, ERR_SP);
                player["SP"] -= cost;
                ((JsonObject)change["profile"])["SP"] = player["SP"];
            }
            else
            {
                JsonObject item = Item(player, tables, type == 1 ? ITEM_ATTACK : ITEM_CHARGE);
                if (item == null)
                    return Server.Refuse(session, ON_ATTACK, ERR_ITEM);
                item["amount"] = Server.Int(item, "amount") - 1;
                change["items_mod"] = new JsonArray { item };
            }

            boss.Hp -= (1000 + 100 * player["lv"]) * (type < 2 ? 1 : 3);
            boss.State = 1;
            Set(boss.Attackers, boss.Lv).Add(player.Id);
            if (boss.Hp <= 0)
            {
                boss.Killers[boss.Lv] = player.Id;
                boss.Lv++;
                boss.State = 2;
                boss.RebirthTime = Server.Now + REBIRTH_SECONDS;
            }
            session.Push(ON_ATTACK, change);
            return new JsonObject();
        }

        /// <summary>
        /// area.socbossHandler.forceRebirth {nID, nLv}: the asker's own killed boss comes back now,
        /// for bossCallRelive gold per whole minute it had left, at most sBossDailyForceReborn
        /// (plus the VIP level's SbossForceRebornplus) times a day. The gold is pushed on
        /// "onSocBossRebirth".
        /// </summary>
        public static JsonObject ForceRebirth(Session session, JsonObject msg)
        {
            Player player = session.Player;
            JsonObject tables = session.Game.Tables();
            Boss boss = player == null ? null : Of(player, tables);
            if (boss == null || Server.Int(msg, "nID") != player.Id || boss.Lv != Server.Int(msg, "nLv") || boss.State < 2)
                return Server.Refuse(session, ON_REBIRTH, ERR_GONE);
            JsonObject attr = (JsonObject)tables["playerAttr"];
            JsonArray vips = (JsonArray)tables["vipConfigures"];
            int vip = Math.Min(player["vip"], vips.Count);
            int limit = Server.Int(attr, "sBossDailyForceReborn") + (vip > 0 ? Server.Int((JsonObject)vips[vip - 1], "SbossForceRebornplus") : 0);
            int cost = (boss.RebirthTime - Server.Now) / 60 * Server.Int(attr, "bossCallRelive");
            if (boss.ForcedDay != Server.Now / 86400)
            {
                boss.ForcedDay = Server.Now / 86400;
                boss.ForcedCount = 0;
            }
            if (boss.ForcedCount >= limit)
                return Server.Refuse(session, ON_REBIRTH, ERR_FORCED_TODAY);
            if (player["gold"] < cost)
                return Server.Refuse(session, ON_REBIRTH, ERR_GOLD);
            player["gold"] -= cost;
            boss.ForcedCount++;
            Appear(boss, tables);
            JsonObject change = Change(player);
            ((JsonObject)change["profile"])["gold"] = player["gold"];
            session.Push(ON_REBIRTH, change);
            return new JsonObject();
        }

        /// <summary>
        /// area.socbossHandler.getAttackReward {nID, nLv}: for nID's boss killed at nLv - 1, its
        /// owner and each who hit it take the assistBossRewardConfigure row nLv - 1 once: the killer
        /// its K reward, the rest its P reward. The owner taking it sets the boss reviving. The
        /// gain is pushed on "onSocBossReward".
        /// </summary>
        public static JsonObject GetAttackReward(Session session, JsonObject msg)
        {
            Player player = session.Player;
            Player owner = Find(session, Server.Int(msg, "nID"));
            JsonObject tables = session.Game.Tables();
            int lv = Server.Int(msg, "nLv");
            Boss boss = owner == null ? null : Of(owner, tables);
            long killer;
            if (player == null || boss == null || !boss.Killers.TryGetValue(lv - 1, out killer)
                || (owner != player && !Set(boss.Attackers, lv - 1).Contains(player.Id)))
                return Server.Refuse(session, ON_REWARD, ERR_NO_REWARD);
            if (!Set(boss.Claimed, lv - 1).Add(player.Id))
                return Server.Refuse(session, ON_REWARD, ERR_CLAIMED);
            if (owner == player && boss.State == 2)
                boss.State = 3;

            JsonObject row = Server.Row(tables, "assistBossRewardConfigure", "id", lv - 1);
            string kind = killer == player.Id ? "k" : "p";
            int rewardType = row == null ? 0 : Server.Int(row, kind + "RewardType");
            int id = row == null ? 0 : Server.Int(row, kind + "RewardId");
            int num = row == null ? 0 : Server.Int(row, kind + "RewardNum");
            JsonObject change = Change(player);
            string field;
            if (AchieveHandler.RewardFields.TryGetValue(rewardType, out field))
            {
                player[field] += num;
                ((JsonObject)change["profile"])[field] = player[field];
            }
            else if (rewardType == 1)
                change["items_mod"] = new JsonArray { AchieveHandler.AddItem(player, id, num) };
            else if (rewardType == 2)
            {
                JsonArray added = new JsonArray();
                for (int n = 0; n < num; n++)
                {
                    JsonObject maid = new JsonObject { { "id", player.NextMaidId() }, { "configid", id }, { "lv", 1 } };
                    player.Maids.Add(maid);
                    added.Add(maid);
                }
                change["maids_add"] = added;
            }
            session.Push(ON_REWARD, change);
            return new JsonObject();
        }

        /// <summary>
        /// The player's boss, brought up to now: a first boss, a killed one whose rebirth time has
        /// come, or one that left unbeaten at its end time, appears (again).
        /// </summary>
        private static Boss Of(Player p, JsonObject tables)
        {
            if (p.Boss == null)
                p.Boss = Appear(new Boss(), tables);
            else if (Server.Now >= (p.Boss.State < 2 ? p.Boss.EndTime : p.Boss.RebirthTime))
                Appear(p.Boss, tables);
            return p.Boss;
        }

        /// <summary>
        /// The boss of its level comes in full health: the assistBossConfigure rows take turns by
        /// level, and each stays its row's disappearTime.
        /// </summary>
        private static Boss Appear(Boss boss, JsonObject tables)
        {
            JsonArray rows = (JsonArray)tables["assistBossConfigure"];
            JsonObject row = (JsonObject)rows[(boss.Lv - 1) % rows.Count];
            boss.BossId = Server.Int(row, "id");
            boss.Hp = Server.Int(row, "hp");
            boss.State = 0;
            boss.RebirthTime = Server.Now;
            boss.EndTime = Server.Now + Server.Int(row, "disappearTime");
            return boss;
        }

        /// <summary>
        /// The captain maid {configid, lv, form}: the profile's captain, else the first maid, else
        /// the first of the maid table.
        /// </summary>
        private static JsonObject Captain(Player p, JsonObject tables)
        {
            JsonObject found = null;
            foreach (JsonObject m in p.Maids)
                if (found == null || Convert.ToInt64(m["id"]) == Convert.ToInt64(p.Profile["captain"]))
                    found = m;
            if (found == null)
                found = new JsonObject { { "configid", Server.Int((JsonObject)((JsonArray)tables["maids"])[0], "id") } };
            return new JsonObject { { "configid", Server.Int(found, "configid") }, { "lv", Math.Max(1, Server.Int(found, "lv")) }, { "form", Server.Int(found, "form") } };
        }

        /// <summary>
        /// An item of the player with some left whose ItemType is the type asked.
        /// </summary>
        private static JsonObject Item(Player p, JsonObject tables, int itemType)
        {
            foreach (JsonObject item in p.Items)
            {
                JsonObject row = Server.Row(tables, "items", "ItemId", Server.Int(item, "configid"));
                if (row != null && Server.Int(row, "ItemType") == itemType && Server.Int(item, "amount") > 0)
                    return item;
            }
            return null;
        }

        private static JsonObject Change(Player p)
        {
            return new JsonObject { { "uid", p.Id }, { "id", p.Id }, { "profile", new JsonObject() } };
        }

        private static Player Find(Session session, long id)
        {
            foreach (Player p in session.Game.Players.Values)
                if (p.Id == id)
                    return p;
            return null;
        }

        private static HashSet<long> Set(Dictionary<int, HashSet<long>> sets, int lv)
        {
            HashSet<long> set;
            if (!sets.TryGetValue(lv, out set))
                sets[lv] = set = new HashSet<long>();
            return set;
        }
    }
}
