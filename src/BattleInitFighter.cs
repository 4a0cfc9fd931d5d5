/*
 * Converts between a live BattleUnit and the form a battle log stores it in. FromBattleUnit
 * captures a unit's card, level, seat, form, flags and stats, and GetBattleUnit rebuilds a unit
 * from them for a given player and owner. Every field travels both as protobuf (tags 1 to 9) and
 * as JSON, where a missing member leaves the field at its default instead of throwing.
 */
using ProtoBuf;
using CodeTitans.JSon;

/// <summary>
/// One fighter of a team as a battle log starts it: the unit's card, level, form, seat (m_pos)
/// and E_BattleUnitType flags (m_type), with its stats.
/// </summary>
[ProtoContract]
[JSonSerializable]
public class BattleInitFighter
{
    /// <summary>
    /// Protobuf identifies fields by these tag numbers, so changing one stops stored logs from
    /// reading back into the right fields.
    /// </summary>
    [ProtoMember(1), JSonMember(SuppressThrowWhenMissing = true)]
    public long m_guid;

    [ProtoMember(2), JSonMember(SuppressThrowWhenMissing = true)]
    public int m_maidID;

    [ProtoMember(3), JSonMember(SuppressThrowWhenMissing = true)]
    public int m_maidLV;

    [ProtoMember(4), JSonMember(SuppressThrowWhenMissing = true)]
    public int m_pos;

    [ProtoMember(5), JSonMember(SuppressThrowWhenMissing = true)]
    public int m_form;

    [ProtoMember(6), JSonMember(SuppressThrowWhenMissing = true)]
    public int m_type;

    [ProtoMember(7), JSonMember(SuppressThrowWhenMissing = true)]
    public int m_hp;

    [ProtoMember(8), JSonMember(SuppressThrowWhenMissing = true)]
    public int m_atk;

    [ProtoMember(9), JSonMember(SuppressThrowWhenMissing = true)]
    public int m_def;

    /// <summary>
    /// Only the unit's maximum health is captured, so the unit's current health does not carry over
    /// into the log.
    /// </summary>
    public static BattleInitFighter FromBattleUnit(BattleUnit unit)
    {
        return new BattleInitFighter()
        {
            m_guid = unit.m_guid,
            m_maidID = unit.m_cardID,
            m_maidLV = unit.m_level,
            m_pos = unit.m_position,
            m_form = unit.m_form,
            m_type = unit.m_attribute,
            m_hp = unit.m_maxHealth,
            m_atk = unit.m_attack,
            m_def = unit.m_defence
        };
    }

    /// <summary>
    /// The rebuilt unit starts at full health because m_health is set from the stored m_hp. The
    /// player and owner ids are not stored, so the caller supplies them.
    /// </summary>
    public BattleUnit GetBattleUnit(int playerID, int ownerID)
    {
        return new BattleUnit()
        {
            m_guid = m_guid,
            m_playerID = playerID,
            m_ownerID = ownerID,
            m_cardID = m_maidID,
            m_level = m_maidLV,
            m_attribute = m_type,
            m_maxHealth = m_hp,
            m_health = m_hp,
            m_attack = m_atk,
            m_defence = m_def,
            m_position = m_pos,
            m_form = m_form
        };
    }
}
