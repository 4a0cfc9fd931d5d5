/*
 * Holds one row of assist-boss configuration and turns it into battle data. Serializers fill the
 * fields through the ProtoMember tags and JSonMember markers, and the Column names tie each field
 * to a table column. GetBattleUnit copies the stats into a new BattleUnit and stores the level it
 * was given. It then calls GetConfInfo, which reads that stored level and the lazily built
 * SkillConfs array. If GetConfInfo is called before any GetBattleUnit call, both level values come
 * out as the int default of zero.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;
using CodeTitans.JSon;

[ProtoContract]
[JSonSerializable]
public class AssistBossConfigure {
	[ProtoMember(1), Column("id")]
	[JSonMember]
	public int id;
	[ProtoMember(2), Column("Npcname")]
	[JSonMember]
	public string name;
	[ProtoMember(3), Column("Pictures")]
	[JSonMember]
	public string picture;
	[ProtoMember(4), Column("Nature")]
	[JSonMember]
	public int nature;
	[Column("Hp"), ProtoMember(5)]
	[JSonMember]
	public int hp;
	[ProtoMember(6), Column("Atk")]
	[JSonMember]
	public int atk;
	[Column("Def"), ProtoMember(7)]
	[JSonMember]
	public int def;
	[ProtoMember(8), Column("CharSkill1")]
	[JSonMember]
	public int skill1;
	[ProtoMember(9), Column("CharSkill2")]
	[JSonMember]
	public int skill2;
	[ProtoMember(10), Column("CharSkill3")]
	[JSonMember]
	public int skill3;
	[ProtoMember(11), Column("PassiveSkill1")]
	[JSonMember]
	public int skill4;
	[ProtoMember(12), Column("PassiveSkill2")]
	[JSonMember]
	public int skill5;
	[Column("PassiveSkill3"), ProtoMember(13)]
	[JSonMember]
	public int skill6;
	[ProtoMember(14), Column("DisappearTime")]
	[JSonMember]
	public int disappearTime;
	[ProtoMember(15), Column("voice")]
	[JSonMember]
	public string voice;
	[ProtoMember(16), Column("PlayVoice")]
	[JSonMember]
	public int PlayVoice;
	[ProtoMember(17), Column("AttackAnim")]
	[JSonMember]
	public int AttackAnim;
	[ProtoMember(18), Column("GrowSpeedRate")]
	[JSonMember]
	public float growSpeedRate;

	/// <summary>
	/// Filled on the first read of SkillConfs and never rebuilt, so changes to skill1 through
	/// skill6 after that read do not show up.
	/// </summary>
	SkillConfigure[] m_SkillConfs;
	public E_MaidNature Nature { get { return (E_MaidNature)nature; } set { nature = (int)value; } }

	/// <summary>
	/// Passes the six skill ids to MaidConfigure.AddSkillConf in slot order, character skills
	/// before passive ones, and keeps the collected list as an array.
	/// </summary>
	public SkillConfigure[] SkillConfs {
		get {
			if( m_SkillConfs == null ) {
				List<SkillConfigure> lConfs = new List<SkillConfigure>();
				MaidConfigure.AddSkillConf( ref lConfs, skill1 );
				MaidConfigure.AddSkillConf( ref lConfs, skill2 );
				MaidConfigure.AddSkillConf( ref lConfs, skill3 );
				MaidConfigure.AddSkillConf( ref lConfs, skill4 );
				MaidConfigure.AddSkillConf( ref lConfs, skill5 );
				MaidConfigure.AddSkillConf( ref lConfs, skill6 );
				m_SkillConfs = lConfs.ToArray();
			}
			return m_SkillConfs;
		}
	}

	/// <summary>
	/// Written by GetBattleUnit and read by GetConfInfo, so the latest GetBattleUnit call sets the
	/// level that later GetConfInfo calls report.
	/// </summary>
	int bossLevel;
	public BattleUnit GetBattleUnit(long guid, long playerID, int position, E_BattleUnitType attr, int level_) {
		BattleUnit unit = new BattleUnit();
		unit.m_guid = guid;
		unit.m_playerID = playerID;
		unit.m_ownerID = playerID;
		unit.m_cardID = id;
		unit.m_level = level_;
		bossLevel = level_;
		unit.m_exp = 0;
		// Bitwise OR of the Maid flag with attr, while m_subAttribute keeps attr alone, without
		// the Maid bit.
		unit.m_attribute = (int)E_BattleUnitType.Maid | (int)attr ;
		unit.m_subAttribute = (int)attr;
		unit.m_maxHealth = hp;
		unit.m_health = hp;
		unit.m_attack = atk;
		unit.m_defence = def;
		unit.m_position = position;
		// Must run after bossLevel is set above, because GetConfInfo copies it into maxLV and
		// curMaxLV.
		unit.Conf = GetConfInfo ();
		return unit;
	}
	
	public BattleUnit.ConfInfo GetConfInfo() {
		BattleUnit.ConfInfo unit = new BattleUnit.ConfInfo();
		unit.nature = Nature;
		unit.maxLV = bossLevel;
		unit.hp = hp;
		unit.atk = atk;
		unit.def = def;
		unit.spriteName = picture;
		unit.voice = voice;
		unit.playVoice = PlayVoice;
		unit.attackAnim = AttackAnim;
		unit.name = Localization.instance.Get(name);
		unit.curMaxLV = bossLevel;
		unit.bossAtkRatio = new BossAtkRatio[0];
		
		List<int> lActive = new List<int>();
		List<int> lPassive = new List<int>();
		// Keeps only ActiveMajou and PassiveMajou skills and drops other types. Each list keeps
		// slot order.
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
