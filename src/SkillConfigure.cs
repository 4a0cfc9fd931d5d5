/*
 * Skill record that, besides its serialized columns, looks up linked rows from StaticConfigure.ins
 * on first use and caches them. effect1 to effect3 select EffectConfigure rows and buff1 and buff2
 * select SkillBuffConfigure rows. Combo skill types look up a ComboMaidConfigure by the skill's
 * own id, and its MaidConfs feed the cost and missing-maid helpers, which compare them with
 * MaidInfo lists by configid. The caches are filled once and never cleared, so StaticConfigure.ins
 * must be loaded before the first access.
 */
using CodeTitans.JSon;
using ProtoBuf;
using System.Collections.Generic;
using System.Linq;

[ProtoContract()]
[JSonSerializable()]
public class SkillConfigure
{
    [ProtoMember(1)]
    [Column("id")]
    [JSonMember()]
    public int id;
    [Column("type")]
    [JSonMember()]
    [ProtoMember(2)]
    public int type;
    public E_SkillType Type { get { return (E_SkillType)type; } set { type = (int)value; } }
    [JSonMember()]
    [ProtoMember(3)]
    [Column("name")]
    public string name;
    [JSonMember()]
    [ProtoMember(4)]
    [Column("icon")]
    public string icon;
    [Column("priority")]
    [ProtoMember(5)]
    [JSonMember()]
    public int priority;
    [JSonMember()]
    [ProtoMember(6)]
    [Column("timing")]
    public int timing;
    public E_SkillTiming Timing { get { return (E_SkillTiming)timing; } set { timing = (int)value; } }
    [Column("condition")]
    [ProtoMember(7)]
    [JSonMember()]
    public int condition;
    public E_SkillCondition Condition { get { return (E_SkillCondition)condition; } set { condition = (int)value; } }
    [ProtoMember(8)]
    [Column("param_c")]
    [JSonMember()]
    public float param_c;
    [ProtoMember(9)]
    [Column("chance")]
    [JSonMember()]
    public float chance;

    [JSonMember()]
    [Column("effect1")]
    [ProtoMember(10)]
    public int effect1;
    [JSonMember()]
    [Column("effect2")]
    [ProtoMember(11)]
    public int effect2;
    [ProtoMember(12)]
    [Column("effect3")]
    [JSonMember()]
    public int effect3;
    [Column("buff1")]
    [JSonMember()]
    [ProtoMember(13)]
    public int buff1;
    [Column("buff2")]
    [JSonMember()]
    [ProtoMember(14)]
    public int buff2;

    [Column("description")]
    [JSonMember()]
    [ProtoMember(15)]
    public string description;

    /// <summary>
    /// These caches have no attributes and are not serialized; null, or -1 for the cost, means not
    /// yet computed.
    /// </summary>
    private List<EffectConfigure> m_effects;
    private List<SkillBuffConfigure> m_buffs;
    private ComboMaidConfigure m_comboMaid;
    private int m_totalCPCost = -1;
    public List<EffectConfigure> Effects
    {
        get
        {
            if (m_effects == null)
            {
                // Matches each row whose id equals any of the three slots; results follow table
                // order, not slot order, and a row appears once even if two slots share its id.
                EffectConfigure[] res = StaticConfigure.ins.effects.FindAll(x => (x.id == effect1 || x.id == effect2 || x.id == effect3));
                m_effects = new List<EffectConfigure>(res);
            }
            return m_effects;
        }
    }
    public List<SkillBuffConfigure> Buffs
    {
        get
        {
            if (m_buffs == null)
            {
                SkillBuffConfigure[] res = StaticConfigure.ins.skillBuffs.FindAll(x => (x.id == buff1 || x.id == buff2));
                m_buffs = new List<SkillBuffConfigure>(res);
            }
            return m_buffs;
        }
    }
    private ComboMaidConfigure ComboMaid
    {
        get
        {
            if (m_comboMaid == null)
            {
                // Only combo types look up a row; a missing row becomes an empty
                // ComboMaidConfigure so the lookup is not retried. For other types this stays
                // null, so the members below that read MaidConfs are for combo skills only.
                if (Type == E_SkillType.ActiveCombo || Type == E_SkillType.PassiveCombo)
                {
                    m_comboMaid = StaticConfigure.ins.comboMaids.Find(x => (x.id == id));
                    if (m_comboMaid == null)
                        m_comboMaid = new ComboMaidConfigure();
                }
            }
            return m_comboMaid;
        }
    }
    public MaidConfigure[] MaidConfs { get { return ComboMaid.MaidConfs; } }
    public int TotalMaidCount { get { return ComboMaid.MaidConfs.Length; } }
    public int TotalCPCost
    {
        get
        {
            // Sums carriagePoint over the combo maids once; costs of 2, 3 and 5 give 10.
            if (m_totalCPCost == -1)
            {
                m_totalCPCost = 0;
                MaidConfigure[] confs = ComboMaid.MaidConfs;
                for (int i = 0; i < confs.Length; i++)
                {
                    m_totalCPCost += confs[i].carriagePoint;
                }
            }
            return m_totalCPCost;
        }
    }

    public int GetCostNeeded(List<MaidInfo> comboMaids)
    {
        // A null list returns the sentinel -777 instead of a cost.
        if (comboMaids == null)
            return -777;
        int totalNeeded = 0;
        MaidConfigure[] confs = ComboMaid.MaidConfs;
        for (int i = 0; i < confs.Length; i++)
        {
            // Adds the cost of each maid missing from the list: with configs 10 (cost 3) and 11
            // (cost 4) and a list holding configid 10, the result is 4.
            if (comboMaids.Exists(x => x.configid == confs[i].id) == false)
                totalNeeded += confs[i].carriagePoint;
        }
        return totalNeeded;
    }

    public int[] GetMaidsNeeded(List<MaidInfo> comboMaids)
    {
        // Collects missing maid config ids in MaidConfs order; an empty array means every combo
        // maid is present.
        List<int> maidsNeeded = new List<int>();
        MaidConfigure[] confs = ComboMaid.MaidConfs;
        for (int i = 0; i < confs.Length; i++)
        {
            if (comboMaids.Exists(x => x.configid == confs[i].id) == false)
                maidsNeeded.Add(confs[i].id);
        }
        return maidsNeeded.ToArray();
    }

    public int GetMaidsCountNeeded(List<MaidInfo> comboMaids)
    {
        int totalNeeded = 0;
        MaidConfigure[] confs = ComboMaid.MaidConfs;
        for (int i = 0; i < confs.Length; i++)
        {
            if (comboMaids.Exists(x => x.configid == confs[i].id) == false)
                totalNeeded += 1;
        }
        return totalNeeded;
    }
}
