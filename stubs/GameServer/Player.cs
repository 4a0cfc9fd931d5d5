// Stand-in for the game's servers: one player's state (account, role profile, items, maids), kept in memory.
using System;
using SimpleJson;

namespace GameServer
{
    /// <summary>
    /// Profile holds every [JSonMember] field of ProfileInfo (src/PlayerInfoManager.cs); Items holds
    /// {configid, amount} (ItemInfo), Maids the MaidInfo fields {id, configid, lv, ...} and Pots the
    /// alchemy pots {id, potState, currentFormulation, endTime} (RespPotChange).
    /// </summary>
    public class Player
    {
        public readonly long Id;
        public readonly string Name;
        public readonly string Pwd;
        public readonly JsonObject Profile;
        public readonly JsonArray Items = new JsonArray();
        public readonly JsonArray Maids = new JsonArray();
        public readonly JsonArray Purchases = new JsonArray();   // the store's history {id, lastPurchaseTime, dailyPurchaseAmount}
        public readonly JsonArray Pots = new JsonArray();
        public DateTime DailyClaimDay;   // the day whose daily achievement claims achievementFlag0 holds
        public DateTime FreeDrawDay;     // the day of the free draw that bit 1 of lastMysteryGachaTime marks

        /// <summary>
        /// The player's assist boss (BossHandler), made with the first boss list.
        /// </summary>
        public Boss Boss;

        /// <summary>
        /// Lobby state: friend points earned by assists, not yet told; the PVP guard maid and its
        /// defences not yet told.
        /// </summary>
        public int FpEx;
        public int GuardMaid, GuardWins, GuardLosses;

        /// <summary>
        /// Created in this server run and not yet in the lobby: its guide was broken off (entry 7009,
        /// held in memory only).
        /// </summary>
        public bool InGuide;

        /// <summary>
        /// A new role: level 1 with the starting points (tickets for a single and a ten draw), no items or maids,
        /// one idle alchemy pot,
        /// guide not started.
        /// </summary>
        public Player(long id, string name, string pwd, string roleName, int avatar)
        {
            Id = id;
            Name = name;
            Pwd = pwd;
            int now = Server.Now;
            Profile = new JsonObject
            {
                { "name", roleName }, { "lv", 1 }, { "AP", 20 }, { "BP", 5 }, { "CP", 10 }, { "FP", 0 },
                { "exp", 0 }, { "Aexp", 0 }, { "money", 1000 }, { "gold", 100 }, { "gachaticket", 11 },
                { "formation", new long[12] }, { "itemformation", new int[0] }, { "alchemyformation", new long[0] },
                { "captain", 0 }, { "missionId", 0 }, { "missionState", 0 }, { "useAPTime", now }, { "useBPTime", now },
                { "career", avatar }, { "notify", 0 }, { "lastSCTime", 0 }, { "pkWin", 0 }, { "pkLose", 0 },
                { "dailyFlag", 0 }, { "alchemyAssistCount", 0 }, { "sayHelloCount", 0 }, { "missionChapter", 0 },
                { "guideFlag", 0 }, { "lastMysteryGachaTime", 0 }, { "collection", new uint[0] }, { "sweepPoint", 0 },
                { "lastSweepTime", 0 }, { "additiveMaidSlot", 0 }, { "monthly", 0 }, { "vip", 0 }, { "goldrealin", 0 },
                { "tower_captain", 0 }, { "tower_formation", new long[12] }, { "SP", 5 }, { "useSPTime", now },
                { "soulCrystal", 0 }, { "dailyFinishStage", 0 }, { "dailyPVPChipTines", 0 }, { "dailyGachaTimes", 0 },
                { "dailySocBossTimes", 0 }, { "dailyPVPLadderTimes", 0 }, { "achievementFlag0", 0 },
                { "achievementFlag1", 0 }, { "monthlyShineFlag", 0 },
            };
            Pots.Add(new JsonObject { { "id", 1 }, { "potState", 0 }, { "currentFormulation", 0 }, { "endTime", 0 } });
        }

        /// <summary>
        /// An integer profile field, e.g. player["gold"] -= cost.
        /// </summary>
        public int this[string key]
        {
            get { return Convert.ToInt32(Profile[key]); }
            set { Profile[key] = value; }
        }

        /// <summary>
        /// The id a new maid gets: one past the highest held.
        /// </summary>
        public long NextMaidId()
        {
            long id = 1;
            foreach (JsonObject maid in Maids)
                id = Math.Max(id, Convert.ToInt64(maid["id"]) + 1);
            return id;
        }

        /// <summary>
        /// lastMysteryGachaTime as of today: the free draw's bit 1 holds for the day of the draw only.
        /// </summary>
        public int LastMysteryGachaTime()
        {
            if (FreeDrawDay != DateTime.Now.Date)
                this["lastMysteryGachaTime"] &= ~1;
            return this["lastMysteryGachaTime"];
        }

        public JsonObject ToJson()
        {
            LastMysteryGachaTime();
            return new JsonObject { { "id", Id }, { "uid", Name }, { "profile", Profile }, { "items", Items }, { "maids", Maids } };
        }
    }
}
