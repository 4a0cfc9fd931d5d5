/*
 * Unit tests that run without the game loop. They build a BattleLog and round-trip it through
 * protobuf, save formations and apply them, derive rewards from a profile backup and a JSON
 * change, and check AP regeneration, the VIP cap and collection forms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using SimpleJson;
using Xunit;

// Battle logs and formations, the rewards of a change, AP and VIP.
public class BattleAndPlayerTests
{
    private static BattleInitFighter Fighter(long guid, int maid, int pos, E_BattleUnitType type = E_BattleUnitType.None)
    {
        // Every fighter is level 5 with 300 HP; type defaults to None.
        return new BattleInitFighter { m_guid = guid, m_maidID = maid, m_maidLV = 5, m_pos = pos, m_type = (int)type, m_hp = 300 };
    }

    private static BattleLog Log(int winner, params int[] drops)
    {
        // Team 1 has guids 11 (Leader) and 12, and team 2 has one fighter with maid 103. The
        // winner and drops are given by the caller.
        var log = new BattleLog { m_init = new BattleInitInfo { m_team1Init = new BattleInitTeam(), m_team2Init = new BattleInitTeam() } };
        log.m_init.m_team1Init.m_fighters = new[] { Fighter(11, 101, 1, E_BattleUnitType.Leader), Fighter(12, 102, 2) };
        log.m_init.m_team2Init.m_fighters = new[] { Fighter(21, 103, 6) };
        log.m_battleResult = new BattleResult { m_winner = winner, m_getItems = drops };
        var stream = new MemoryStream();
        Serializer.Serialize(stream, log);
        // Serialized with protobuf-net and read back with FromProtoBuff, so the checks run on
        // decoded data.
        return stream.ToArray().FromProtoBuff<BattleLog>();
    }

    [Fact]
    public void BattleLogTellsVictoryDropsAndTeams()
    {
        BattleLog won = Log(0, 1001, 1003);
        Assert.True(won.IsVictory());
        Assert.Equal(new[] { 1001, 1003 }, won.GetDroppedItems());
        Assert.Equal(new long[] { 11, 12 }, won.m_init.Team1Units.ConvertAll(u => u.m_guid));
        // Conversion to units carries m_maidID into m_cardID.
        Assert.Equal(103, won.m_init.Team2Units[0].m_cardID);
        Assert.False(Log(1).IsVictory());
        // A log without a result still gives an empty collection.
        Assert.Empty(new BattleLog().GetDroppedItems());
    }

    [Fact]
    public void FormationIsSavedAndAppliedAllOrNothing()
    {
        List<BattleUnit> plain = Log(0).m_init.Team1Units;
        Assert.True(plain.TryApplyFormation(plain.GetFormation()));
        List<BattleUnit> units = Log(0).m_init.Team1Units;
        units.Add(new BattleUnit { m_guid = 13, m_cardID = 7, m_attribute = (int)E_BattleUnitType.NPC, m_position = 3 });
        units.Add(new BattleUnit { m_guid = 14, m_ownerID = 1, m_position = 4 });     // controlled
        // DeepClone keeps the edits below from reaching the formation the units produced.
        BattleFormation saved = Serializer.DeepClone(units.GetFormation());
        // The NPC is listed by its card id 7, not its guid 13. The owned unit 14 gets no entry, so
        // four units give three entries.
        Assert.Equal(new long[] { 11, 12, 7 }, Array.ConvertAll(saved.formation, n => n.maidid));
        saved.formation[0].pos = 2;
        saved.formation[1].pos = 1;
        saved.pos = 5;
        Assert.True(units.TryApplyFormation(saved));
        // Entries 0 and 1 swap to positions 2 and 1, the NPC keeps 3, and saved.pos 5 goes to
        // owned unit 14.
        Assert.Equal(new[] { 2, 1, 3, 5 }, units.ConvertAll(u => u.m_position));
        saved.formation[1].maidid = 99;
        saved.formation[0].pos = 1;
        // Unknown maid 99 fails the whole apply, so entry 0's pos change isn't made either.
        Assert.False(units.TryApplyFormation(saved));
        Assert.Equal(new[] { 2, 1, 3, 5 }, units.ConvertAll(u => u.m_position));
    }

    [Fact]
    public void RewardsOfAChangeComeInOrder()
    {
        // Money rises from 100 to 150, giving Money 50, and tickets rise from 1 to 3, giving
        // Ticket 2. Gold falls and FP is absent from the change, and neither gives a reward.
        ProfileInfo old = CKReward.ProfileBackup(new ProfileInfo { money = 100, gold = 30, FP = 5, gachaticket = 1 });
        var change = (JsonObject)SimpleJson.SimpleJson.DeserializeObject("{\"uid\":1,\"id\":1,\"itemView\":[{\"id\":1001,\"amount\":2}],"
            + "\"maidView\":[{\"id\":101,\"amount\":1}],\"profile\":{\"money\":150,\"gold\":20,\"gachaticket\":3},\"chips_add\":[{\"configid\":5,\"amount\":2}]}");
        List<CKReward> rewards = CKReward.GetRewards(old, change);
        Assert.Equal(new[] { "Item 1001 2", "Maid 101 1", "Money 0 50", "Ticket 0 2", "Chip 5 2" },
            rewards.ConvertAll(r => r.Type + " " + r.id + " " + r.count));
    }

    [Fact]
    public void APRegeneratesAndVIPLevelSetsTheCap()
    {
        var profile = new ProfileInfo { AP = 10, lv = 1, vip = 3, dtUseAPTime = ServerTime.Now.AddSeconds(-700) };
        // AP 10 plus 2 regenerated over 700 seconds gives 12, under the cap of 35 at level 1, vip
        // 3.
        Assert.Equal(12, profile.CurAP);
        Assert.Equal(35, profile.MaxAP);
        Assert.True(profile.UseAP(5));
        Assert.Equal(7, profile.CurAP);
        // Only 7 AP are left after spending 5, so 8 is refused.
        Assert.False(profile.UseAP(8));
        profile.dtUseAPTime = ServerTime.Now.AddDays(-1);
        Assert.Equal(35, profile.CurAP);
        profile.vip = 99;
        // vip 99 is clamped to vipLv 10, which raises the cap to 40.
        Assert.Equal(10, profile.vipLv);
        Assert.Equal(40, profile.MaxAP);
    }

    [Fact]
    public void CollectionKeepsEachMaidsHighestForm()
    {
        var profile = new ProfileInfo();
        MaidConfigure first = new MaidConfigure { collectId = 1 }, second = new MaidConfigure { collectId = 2 };
        profile.SetCollection(first, 1);
        // Setting form 0 after form 1 doesn't lower the stored form.
        profile.SetCollection(first, 0);
        Assert.True(profile.IsCollected(first, 1));
        Assert.False(profile.IsCollected(first, 2));
        profile.SetCollection(first, 3);
        // After SetCollection with 3, GetCollection reports 2.
        Assert.Equal(2u, profile.GetCollection(first));
        Assert.False(profile.IsCollected(second, 0));
    }
}
