/*
 * Holds a two-team battle setup that can be serialized through ProtoBuf field tags or JSON
 * members, and JSON members may be missing without throwing. Each team turns its fighter records
 * into battle units on first request and caches that list. BattleInitInfo joins team 1 as player 0
 * and team 2 as player 1 into one cached list, and the per-team properties filter that list.
 * SetFighters rebuilds a team's fighters and captain from live units and drops that team's cache.
 * Init drops only the combined cache.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using CodeTitans.JSon;

[ProtoContract]
[JSonSerializable]
public class BattleInitTeam
{
    [ProtoMember(1)]
    [JSonMember(SuppressThrowWhenMissing = true)]
    public BattleInitFighter[]    m_fighters;

    [ProtoMember(2)]
    [JSonMember(SuppressThrowWhenMissing = true)]
    public BattleAction[] m_actions;

    [ProtoMember(3)]
    [JSonMember(SuppressThrowWhenMissing = true)]
    public int[] m_activeCombo;

    [ProtoMember(4)]
    [JSonMember(SuppressThrowWhenMissing = true)]
    public int[] m_passiveCombo;

    [ProtoMember(5)]
    [JSonMember(SuppressThrowWhenMissing = true)]
    public int m_captainSkill;

    [ProtoMember(6)]
    [JSonMember(SuppressThrowWhenMissing = true)]
    public int m_captainPos;

    [ProtoMember(7)]
    [JSonMember(SuppressThrowWhenMissing = true)]
    public int[] m_battleItem;

    [ProtoMember(8)]
    [JSonMember(SuppressThrowWhenMissing = true)]
    public int[] m_itemAmount;
    
    [ProtoMember(9)]
    [JSonMember(SuppressThrowWhenMissing = true)]
    public int m_friendNum;

    [ProtoMember(10)]
    [JSonMember(SuppressThrowWhenMissing = true)]
    public BattleInitComboMaid[] m_comboMaid;
    
    [ProtoMember(11)]
    [JSonMember(SuppressThrowWhenMissing = true)]
    public int m_additionAttackRatio = 1000;

    [ProtoMember(12)]
    [JSonMember(SuppressThrowWhenMissing = true)]
    public int m_additionDefenceRatio = 1000;


    /// <summary>
    /// Has no serialization attributes, so it is not carried with the setup; SetFighters sets it
    /// back to null.
    /// </summary>
    private List<BattleUnit>    m_battleUnits;

    /// <summary>
    /// Builds the list once and returns that same list afterwards, so a later call with another
    /// playerID still gets units made for the first one.
    /// </summary>
    public List<BattleUnit> GetBattleUnits(int playerID)
    {
        if (m_battleUnits == null)
        {
            m_battleUnits = new List<BattleUnit>();
            for (int i = 0; i < m_fighters.Length; i++)
            {
                m_battleUnits.Add(m_fighters[i].GetBattleUnit(playerID, playerID));
            }
        }
        return m_battleUnits;
    }

    public void SetFighters(List<BattleUnit> unitList)
    {
        m_battleUnits = null;
        List<BattleUnit> units = new List<BattleUnit>();
        units.AddRange(unitList);
        // Sorts a copy by ascending position, leaving the caller's list unchanged; positions 3, 1,
        // 2 become fighters in order 1, 2, 3.
        units.Sort(delegate(BattleUnit x, BattleUnit y) { return x.m_position - y.m_position; });

        m_fighters = new BattleInitFighter[units.Count];

        for(int i = 0; i < units.Count; i++)
        {
            m_fighters[i] = BattleInitFighter.FromBattleUnit(units[i]);
        }

        // Takes the first unit marked Leader that is not also marked NPC.
        BattleUnit leader = units.Find(delegate(BattleUnit x) { return x.HasAttribute(E_BattleUnitType.Leader) && !x.HasAttribute(E_BattleUnitType.NPC); });

        MaidConfigure leaderMaid = leader != null ? StaticConfigure.ins.maids.Find(delegate(MaidConfigure x) { return x.id == leader.m_cardID; }) : null;

        if (leader != null && leaderMaid != null)
        {
            m_captainSkill = leaderMaid.leaderSkillID;
            // Stores a zero-based index, so a leader at position 1 gives 0.
            m_captainPos = leader.m_position - 1;
        }
        else
        {
            // With no qualifying leader or no maid with that card id, both fall to 0, the same
            // position value as a leader at position 1.
            m_captainSkill = 0;
            m_captainPos = 0;
        }
    }
}

[ProtoContract]
[JSonSerializable]
public class BattleInitInfo
{
    [ProtoMember(1)]
    [JSonMember(SuppressThrowWhenMissing = true)]
    public BattleInitTeam   m_team1Init;

    [ProtoMember(2)]
    [JSonMember(SuppressThrowWhenMissing = true)]
    public BattleInitTeam   m_team2Init;

    [JSonMember(SuppressThrowWhenMissing = true)]
    [ProtoMember(3)]
    public int m_randomSeed;

    [JSonMember(SuppressThrowWhenMissing = true)]
    [ProtoMember(4)]
    public int m_playerLv;

    [JSonMember(SuppressThrowWhenMissing = true)]
    [ProtoMember(5)]
    public int m_playerExp;

    [ProtoMember(6)]
    [JSonMember(SuppressThrowWhenMissing = true)]
    public int[] m_curTeam1HPs;

    [JSonMember(SuppressThrowWhenMissing = true)]
    [ProtoMember(7)]
    public int[] m_curTeam2HPs;

    private List<BattleUnit>    m_allUnits;

    public List<BattleUnit>     AllUnits
    {
        get
        {
            if(m_allUnits == null)
            {
                m_allUnits = new List<BattleUnit>();
                // The player ids 0 and 1 given here are the values that Team1Units and Team2Units
                // filter on.
                m_allUnits.AddRange(m_team1Init.GetBattleUnits(0));
                m_allUnits.AddRange(m_team2Init.GetBattleUnits(1));
            }
            return m_allUnits;
        }
    }

    public List<BattleUnit>     Team1Units
    {
        get
        {
            // FindAll returns a new list on each access.
            return AllUnits.FindAll(delegate(BattleUnit x) { return x.m_playerID == 0; });
        }
    }

    public List<BattleUnit> Team2Units
    {
        get
        {
            return AllUnits.FindAll(delegate(BattleUnit x) { return x.m_playerID == 1; });
        }
    }

    public void Init()
    {
        // Team caches are kept, so the next AllUnits access rebuilds from the existing team unit
        // lists.
        m_allUnits = null;
    }
}
