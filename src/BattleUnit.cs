/*
 * Describes a fighting unit as serialized for protobuf-net and JSON, along with a formation record
 * and list helpers that look units up. BattleUnit resolves its configuration lazily from
 * StaticConfigure, picking the maid or NPC table by a flag in m_attribute. Runtime state is kept
 * in m_state, which neither serializer touches. The extension methods find units by guid or by
 * player and position, and GetFormation and TryApplyFormation save and restore positions through a
 * BattleFormation, keying each unit the same way.
 */
using System;
using CodeTitans.JSon;
using System.Collections.Generic;
using ProtoBuf;
using CodeTitans.JSon.Serialization;

[JSonSerializable]
[ProtoContract]
public class BattleUnit
{
    [ProtoMember(1)]
    [JSonMember]
    public long m_guid;

    [ProtoMember(2)]
    [JSonMember]
    public long m_playerID;

    [ProtoMember(3)]
    [JSonMember]
    public long m_ownerID;

    [ProtoMember(4)]
    [JSonMember]
    public int m_cardID;

    [ProtoMember(5)]
    [JSonMember]
    public int m_level;

    [ProtoMember(6)]
    [JSonMember]
    public int m_attribute;

    [ProtoMember(7)]
    [JSonMember]
    public int m_maxHealth;

    [ProtoMember(8)]
    [JSonMember]
    public int m_health;

    [ProtoMember(9)]
    [JSonMember]
    public int m_attack;

    [ProtoMember(10)]
    [JSonMember]
    public int m_defence;

    [ProtoMember(11)]
    [JSonMember]
    public int m_position;

    [ProtoMember(13)]
    [JSonMember]
    public int m_form;

    [ProtoMember(14)]
    [JSonMember]
    public int m_exp;

    [ProtoMember(15), JSonMember(SuppressThrowWhenMissing = true)]
    public int m_SGCount;

    [ProtoMember(16), JSonMember(SuppressThrowWhenMissing = true)]
    public int m_subAttribute;

    [ProtoIgnore]
    [JSonIgnore]
    public BattleUnitState m_state;

    private ConfInfo m_conf ;

    [ProtoIgnore]
    [JSonIgnore]
    public ConfInfo Conf
    {
        get
        {
            // The result is cached, and m_level, m_health and the other inputs are read only when
            // it is built, so assign null to Conf after changing them to have it rebuilt. If no
            // configure entry matches m_cardID, Conf stays null and the lookup is repeated on each
            // read.
            if (m_conf == null)
            {
                if (!HasAttribute(E_BattleUnitType.NPC))
                {
                    MaidConfigure conf = StaticConfigure.ins.maids.Find(x => x.id == m_cardID);
                    if (conf != null)
                    {
                        m_conf = conf.GetConfInfo(m_level,m_health,m_attack,m_defence,m_form,m_SGCount);
                    }
                }
                else
                {
                    NPCConfigure conf = StaticConfigure.ins.battlenpcs.Find(x => x.id == m_cardID);
                    if (conf != null)
                    {
                        m_conf = conf.GetConfInfo();
                        // NPC rarity is overwritten with the configure's shape value.
                        m_conf.rarity = conf.shape;
                    }
                }
            }

            return m_conf;
        }

        set
        {
            this.m_conf = value;
        }
    }

    public bool HasAttribute(E_BattleUnitType attr)
    {
        // True when any bit of attr is set in m_attribute, so a mask of several flags matches when
        // just one of them is present.
        return ((int)attr & m_attribute) != 0;
    }

    public T GetState<T>() where T: BattleUnitState
    {
        return m_state as T;
    }

    public string GetSpriteName(int form)
    {
        MaidConfigure maidconfig = StaticConfigure.ins.maids.Find(x => x.id == m_cardID);
        string spriteName = string.Empty;
        if (maidconfig != null)
        {
            spriteName = maidconfig.GetSpriteName(form);
        }
        else
        {
            spriteName = Conf.spriteName;
            // Without a maid configure, the last character of the Conf sprite name is replaced by
            // form + 1: with form 2, a name ending in 1 comes to end in 3.
            spriteName = spriteName.Substring(0, spriteName.Length-1) + (form + 1);
        }
        return spriteName;
    }

    public class ConfInfo
    {
        public E_MaidNature nature;
        public int maxLV;
        public int rarity;
        public int hp;
        public int atk;
        public int def;
        public string spriteName;
        public int[] activeSkills;
        public int[] passiveSkills;
        public string voice;
        public int playVoice;
        public int attackAnim;
        public string name;
        public int curMaxLV;
        public int canSoulCombine;
        public BossAtkRatio[] bossAtkRatio;
    }
}

[JSonSerializable]
[ProtoContract]
public class BattleFormation
{
    [ProtoMember(1), JSonMember]
    public Node[] formation = new Node[0];
    
    [JSonMember, ProtoMember(2)]
    public int type;

    [JSonMember, ProtoMember(3)]
    public int pos;

    [ProtoContract]
    [JSonSerializable]
    public class Node
    {
        [JSonMember, ProtoMember(1)]
        public long maidid;

        [JSonMember, ProtoMember(2)]
        public int pos;
    }
}

public static class BattleUnitExtension
{
    public static T GetState<T>(this List<BattleUnit> units, long majouID) where T: BattleUnitState
    {
        // List.Find returns the first match, so only one state comes back even when units share a
        // key. The result is null when no unit matches or its state is not a T.
        BattleUnit unit = units.Find(x => x.m_guid == majouID);
        return unit == null ? null : unit.GetState<T>();
    }

    public static T GetState<T>(this List<BattleUnit> units, long playerID, int position) where T : BattleUnitState
    {
        BattleUnit unit = units.Find(x => x.m_playerID == playerID && x.m_position == position);
        return unit == null ? null : unit.GetState<T>();
    }

    public static T[] GetStates<T>(this List<BattleUnit> units, long[] majouIDs) where T : BattleUnitState
    {
        // Ids with no matching unit are skipped, so the result can be shorter than majouIDs, and a
        // null id array gives an empty result. Entries are null where a unit's state is not a T.
        List<T> temp = new List<T>();
        if (majouIDs != null)
        {
            for (int i = 0; i < majouIDs.Length; ++i)
            {
                BattleUnit unit = units.Find(x => x.m_guid == majouIDs[i]);
                if (unit != null)
                {
                    temp.Add(unit.GetState<T>());
                }
            }
        }
        return temp.ToArray();
    }

    public static T[] GetStates<T>(this List<BattleUnit> units, long playerID, int[] positions) where T : BattleUnitState
    {
        List<T> temp = new List<T>();
        for (int i = 0; i < positions.Length; ++i)
        {
            BattleUnit unit = units.Find(x => x.m_playerID == playerID && x.m_position == positions[i]);
            if (unit != null)
            {
                temp.Add(unit.GetState<T>());
            }
        }
        return temp.ToArray();
    }

    public static T[] GetStates<T>(this List<BattleUnit> units) where T : BattleUnitState
    {
        // One entry per unit at the same index, null where that unit's state is not a T.
        T[] temp = new T[units.Count];
        for (int i = 0; i < units.Count; ++i)
        {
            temp[i] = units[i].GetState<T>();
        }
        return temp;
    }

    public static BattleFormation GetFormation(this List<BattleUnit> units)
    {
        BattleFormation fmt = new BattleFormation();
        // Sized to every unit, then cut to the nodes written, as controlled units take no node;
        // pos stays -1 while no unit is controlled.
        fmt.formation = new BattleFormation.Node[units.Count];
        fmt.pos = -1;
        int i = 0;
        foreach (var u in units)
        {
            // When several units are controlled, the position of the last one is kept.
            if (u.m_playerID != u.m_ownerID) //被操控
            {
                fmt.type = 1;
                fmt.pos = u.m_position;
            }
            else
            {
                // NPCs are stored by card id and other units by guid; TryApplyFormation matches
                // nodes by the same key.
                long maidId = u.HasAttribute(E_BattleUnitType.NPC) ? u.m_cardID: u.m_guid;
                fmt.formation[i] = new BattleFormation.Node() { maidid = maidId, pos = u.m_position };
                ++i;
            }
        }
        // For example, units A, controlled B at position 3, and C give two nodes, type 1 and pos
        // 3.
        Array.Resize(ref fmt.formation, i);
        return fmt;
    }

    public static int[] GetSeatArray(this List<BattleUnit> units)
    {
        List<int> seats = new List<int>();
        foreach (var u in units)
        {
            // Positions count from one and seats from zero, so position 1 becomes seat 0; the
            // order follows the list.
            seats.Add(u.m_position-1);
        }
        return seats.ToArray();
    }

    public static bool TryApplyFormation(this List<BattleUnit> units, BattleFormation formation)
    {
        if (units == null || formation == null)
        {
            return false;
        }
        List<BattleFormation.Node> nodes = new List<BattleFormation.Node>();
        nodes.AddRange(formation.formation);
        // The controlled slot is added back as a node with maidid -1, which the key below gives
        // the controlled unit; NPCs are keyed by card id as GetFormation stores them.
        Func<BattleUnit, long> key = x => x.m_playerID != x.m_ownerID ? -1 : x.HasAttribute(E_BattleUnitType.NPC) ? x.m_cardID : x.m_guid;
        if (formation.pos != -1)
        {
            nodes.Add(new BattleFormation.Node() { maidid = -1, pos = formation.pos });
        }
        // Units and nodes must pair one to one: if pos is -1 but the list holds a controlled unit,
        // the counts differ and the call fails.
        if (units.Count != nodes.Count)
        {
            return false;
        }
        // Every node is checked before any position is written, so a false return leaves all
        // positions unchanged.
        foreach (var node in nodes)
        {
            if (!units.Exists(x => key(x) == node.maidid))
            {
                return false;
            }
        }
        foreach (var node in nodes)
        {
            // For example, units keyed 11 and 22 plus a controlled unit, with nodes 11 at 2 and 22
            // at 1 and pos 4, end at positions 2, 1 and 4.
            units.Find(x => key(x) == node.maidid).m_position = node.pos;
        }
        return true;
    }
}
public class BattleUnitState
{
    public BattleUnit m_unit;
}

public class FighterPara
{
    public int seat;
}
