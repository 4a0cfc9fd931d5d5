/*
 * Describes one alchemy skill row: its identity, display text and icon, a type code and a set of
 * integer bonuses. Type exposes the raw type column as ALCHEMY_SKILL_TYPE. ComboMaid uses Type to
 * decide whether to look up the combo-member row that shares this skill's id in
 * StaticConfigure.ins.alchemyComboSkillsMember.
 */
using System;
using ProtoBuf;
using CodeTitans.JSon;
[JSonSerializable]
[ProtoContract]
public class AlchemySkillConfigure {
    [Column("id")]
    [ProtoMember(1)]
    [JSonMember]
    public int id  ;
    [JSonMember]
    [ProtoMember(2)]
    [Column("name")]
    public string  name  ;
    [ProtoMember(3)]
    [Column("type")]
    [JSonMember]
    public int type ;
    [ProtoMember(4)]
    [JSonMember]
    [Column("icon")]
    public string  icon ;
    [ProtoMember(5)]
    [Column("successRatePlus")]
    [JSonMember]
    public int successRatePlus  ;
    [Column("acceleratePercentPlus")]
    [JSonMember]
    [ProtoMember(6)]
    public int acceleratePercentPlus  ;
    [Column("accelerateAmountPlus")]
    [JSonMember]
    [ProtoMember(7)]
    public int accelerateAmountPlus ;
    [JSonMember]
    [Column("criticleRatePlus")]
    [ProtoMember(8)]
    public int criticleRatePlus ;
    [ProtoMember(9)]
    [Column("moneyCostMinus")]
    [JSonMember]
    public int moneyCostMinus  ;
    [ProtoMember(10)]
    [Column("AlchemyValuePlus")]
    [JSonMember]
    public int AlchemyValuePlus  ;
    [Column("AlchemyExpPlus")]
    [JSonMember]
    [ProtoMember(11)]
    public int AlchemyExpPlus  ;
    [Column("description")]
    [JSonMember]
    [ProtoMember(12)]
    public string  description  ;
    public AlchemySkillConfigure(){
    }
public ALCHEMY_SKILL_TYPE Type { 
		get
		{
			// Plain cast with no range check, so an unknown stored number comes back as an
			// undefined enum value rather than failing.
			return (ALCHEMY_SKILL_TYPE)type;
		}
		
		set
		{
			type = (int)value;
		}
	}
	
	private AlchemyComboSkillMemberConfigure m_comboMaid;
	public AlchemyComboSkillMemberConfigure ComboMaid
	{
		get {
			// Only combo skills search, and every other type gets null. A failed search leaves the
			// field null, so the lookup runs again on every read until a match exists.
			if(m_comboMaid == null && Type == ALCHEMY_SKILL_TYPE.TYPE_COMBO)
				m_comboMaid = StaticConfigureExtension.Find<AlchemyComboSkillMemberConfigure>(
								StaticConfigure.ins.alchemyComboSkillsMember, delegate(AlchemyComboSkillMemberConfigure x) {
									return x.id == this.id;
								});
			return m_comboMaid;
		}
	}	
}
