/*
 * Holds one NPC row and builds battle data from it. It works like the assist-boss table, but with
 * four skill slots and a level taken from the row. GetBattleUnit fills a new BattleUnit from the
 * stats and attaches the result of GetConfInfo, which reads the lazily cached SkillConfs array.
 * GetConfInfo reads no state set by GetBattleUnit, so either can be called first.
 */
using UnityEngine;
using System.Collections.Generic;

using ProtoBuf;
using CodeTitans.JSon;

[JSonSerializable]
[ProtoContract]
public class NPCConfigure {
	[ProtoMember(1), Column("id")]
    [JSonMember]
	public int id;
	[ProtoMember(2), Column("Npcname")]
    [JSonMember]
	public string name;
    /// <summary>
    /// Attribute order varies between members and has no effect; only the ProtoMember number and
    /// the Column name matter.
    /// </summary>
    [JSonMember, Column("Boss"), ProtoMember(3)]
	public int boss;
    [JSonMember, Column("Pictures"), ProtoMember(4)]
	public string picture;
	[JSonMember, ProtoMember(5), Column("Shape")]
	public int shape;
	[ProtoMember(6), Column("Level")]
	[JSonMember]
	public int level;
	[Column("Nature"), ProtoMember(7)]
	[JSonMember]
	public int nature;
	[ProtoMember(8), Column("Hp")]
	[JSonMember]
	public int hp;
	[ProtoMember(9), Column("Atk")]
	[JSonMember]
	public int atk;
	[JSonMember, ProtoMember(10), Column("Def")]
	public int def;
	[JSonMember, ProtoMember(11), Column("Skill1")]
	public int skill1;
	[Column("Skill2"), ProtoMember(12)]
	[JSonMember]
	public int skill2;
	[JSonMember, Column("Skill3"), ProtoMember(13)]
	public int skill3;
	[Column("Skill4"), ProtoMember(14)]
	[JSonMember]
	public int skill4;
	[JSonMember, Column("Drop1"), ProtoMember(15)]
	public int drop1;
	[ProtoMember(16), Column("Drop2")]
	[JSonMember]
	public int drop2;
	[ProtoMember(17), Column("Drop3")]
	[JSonMember]
	public int drop3;
	[ProtoMember(18), Column("Drop4")]
	[JSonMember]
	public int drop4;
	[JSonMember, Column("Drop5"), ProtoMember(19)]
	public int drop5;
	[Column("Drop6"), JSonMember, ProtoMember(20)]
	public int drop6;
	[ProtoMember(21), Column("Drop7")]
	[JSonMember]
	public int drop7;
	[ProtoMember(22), Column("DropNpcid1")]
	[JSonMember]
    public int dropNPCid1;
	[Column("DropNpcid2"), ProtoMember(23)]
	[JSonMember]
    public int dropNPCid2;
	[ProtoMember(24), Column("DropNpcid3")]
	[JSonMember]
    public int dropNPCid3;
	[Column("Experience"), ProtoMember(25)]
	[JSonMember]
	public int exp;
	[ProtoMember(26), Column("Money")]
	[JSonMember]
	public int money;
	[JSonMember, ProtoMember(27), Column("voice")]
	public string voice;
	[ProtoMember(28), JSonMember, Column("PlayVoice")]
	public int PlayVoice;
	[ProtoMember(29), JSonMember, Column("AttackAnim")]
	public int AttackAnim;
	
	
	/// <summary>
	/// Converts between the stored int and E_MaidNature with plain casts, so neither direction does
	/// a range check.
	/// </summary>
	public E_MaidNature Nature { get { return (E_MaidNature)nature; } set { nature = (int)value; } }

	/// <summary>
	/// Filled on the first read of SkillConfs and kept afterwards, so later changes to skill1 to
	/// skill4 are not picked up.
	/// </summary>
	SkillConfigure[] m_SkillConfs;

	/// <summary>
	/// Passes the four skill ids to MaidConfigure.AddSkillConf in slot order and keeps the
	/// collected list as an array.
	/// </summary>
	public SkillConfigure[] SkillConfs {
		get {
		if (m_SkillConfs == null) {
			List<SkillConfigure> lConfs = new List<SkillConfigure>();
			MaidConfigure.AddSkillConf(ref lConfs, skill1);
			MaidConfigure.AddSkillConf(ref lConfs, skill2);
			MaidConfigure.AddSkillConf(ref lConfs, skill3);
			MaidConfigure.AddSkillConf(ref lConfs, skill4);
			m_SkillConfs = lConfs.ToArray ();
				}
				return m_SkillConfs;
			}
	}

	public BattleUnit GetBattleUnit(long guid, long playerID, int position, E_BattleUnitType attr) {
		BattleUnit unit = new BattleUnit();
		unit.m_guid = guid;
		unit.m_playerID = playerID;
		unit.m_ownerID = playerID;
		unit.m_cardID = id;
		unit.m_level = level;
		unit.m_exp = 0;
		// Bitwise OR of the Maid flag with attr. This method does not set m_subAttribute.
		unit.m_attribute = (int)E_BattleUnitType.Maid | (int)attr;
		unit.m_maxHealth = hp;
		unit.m_health = hp;
		unit.m_attack = atk;
		unit.m_defence = def;
		unit.m_position = position;
		unit.Conf = GetConfInfo ();
		return unit;
	}

	public BattleUnit.ConfInfo GetConfInfo() {
		BattleUnit.ConfInfo unit = new BattleUnit.ConfInfo();
		unit.nature = Nature;
		// The row's level serves as both maxLV and curMaxLV, and shape is passed on as rarity.
		unit.maxLV = level;
		unit.rarity = shape;
		unit.hp = hp;
		unit.atk = atk;
		unit.def = def;
		unit.spriteName = picture;
		unit.voice = voice;
		unit.playVoice = PlayVoice;
		unit.attackAnim = AttackAnim;
		unit.name = Localization.instance.Get(name);
		unit.curMaxLV = level;
		// NPCs always get an empty ratio array rather than null.
		unit.bossAtkRatio = new BossAtkRatio[0];

		List<int> lActive = new List<int>();
		List<int> lPassive = new List<int>();
		// Only ActiveMajou and PassiveMajou skills are kept, each list in slot order; other skill
		// types are left out of the config info.
		foreach(SkillConfigure conf in SkillConfs) {
			if( conf.Type == E_SkillType.ActiveMajou) {
				lActive.Add(conf.id);
			} else if( conf.Type == E_SkillType.PassiveMajou) {
				lPassive.Add(conf.id);
			}
		}
		unit.activeSkills = lActive.ToArray();
		unit.passiveSkills = lPassive.ToArray();
		return unit;
	}
}
