/*
 * Holds static game-data rows for maids, maid levels, PvP maids, PvE chips and temple costs, each
 * bound to a table column, a JSON member and a protobuf tag. MaidConfigure turns start and max
 * stats into per-level values through one of three growth curves, with a 2% bonus per soul. It
 * resolves its skill IDs into SkillConfigure and AlchemySkillConfigure rows from
 * StaticConfigure.ins and packs the result into a BattleUnit.ConfInfo for battle. The other
 * classes link to maid and item rows by id, caching each lookup on first access in the same way.
 * Every lookup needs the StaticConfigure.ins tables loaded before the first access, and cached
 * results are never rebuilt if id fields change afterwards.
 */
using CodeTitans.JSon;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ProtoBuf;

/// <summary>
/// The protobuf tag numbers in ProtoMember must stay unchanged, or data serialized earlier will
/// load into the wrong fields; the Column name is the source column, which can differ from the
/// field name.
/// </summary>
[JSonSerializable, ProtoContract]
public class MaidConfigure
{
	[JSonMember, Column("id"), ProtoMember(1)]
	public int id;
	/// <summary>
	/// name and title hold localization keys, not display text; FullName passes them through
	/// Localization.instance.Get.
	/// </summary>
	[JSonMember, Column("maidNameID"), ProtoMember(2)]
	public string name;
	[JSonMember, Column("maidTitleID"), ProtoMember(3)]
	public string title;

	[JSonMember, Column("maidNature"), ProtoMember(4)]
	public int nature;
	[JSonMember, Column("maidRarity"), ProtoMember(5)]
	public int rarity;

	[JSonMember, Column("canSoulEnhance"), ProtoMember(6)]
	public int canSoulEnhance;
	[JSonMember, Column("soulGivenCount"), ProtoMember(7)]
	public int soulGivenCount;
	[JSonMember, Column("canSoulCombine"), ProtoMember(8)]
	public int canSoulCombine;
	[JSonMember, Column("combinedMaidID"), ProtoMember(9)]
	public int combinedMaidID;
	[JSonMember, Column("canSoulDismiss"), ProtoMember(10)]
	public int canSoulDismiss;
	/// <summary>
	/// The costPoint column is read into carriagePoint.
	/// </summary>
	[JSonMember, Column("costPoint"), ProtoMember(11)]
	public int carriagePoint;

	[JSonMember, Column("form1PicID"), ProtoMember(12)]
	public string pic1;
	[JSonMember, Column("form2PicID"), ProtoMember(13)]
	public string pic2;
	[JSonMember, Column("form3PicID"), ProtoMember(14)]
	public string pic3;
	[JSonMember, Column("brPicID"), ProtoMember(15)]
	public string bgPic;

	[JSonMember, Column("startEXP"), ProtoMember(16)]
	public int startEXP;
	[JSonMember, Column("startLV"), ProtoMember(17)]
	public int startLV;
	[JSonMember, Column("startHP"), ProtoMember(18)]
	public int startHP;
	[JSonMember, Column("startATK"), ProtoMember(19)]
	public int startATK;
	[JSonMember, Column("startDEF"), ProtoMember(20)]
	public int startDEF;
	[JSonMember, Column("startalc"), ProtoMember(21)]
	public int startALC;

	/// <summary>
	/// growType selects a row of MaidExtension.s_growthTypes and the growth icon, while alcType is
	/// cast directly to E_MaidGrowth for the alchemy stat.
	/// </summary>
	[JSonMember, Column("growType"), ProtoMember(22)]
	public int growType;
	[JSonMember, Column("alcType"), ProtoMember(23)]
	public int alcType;

	[JSonMember, Column("maxLV"), ProtoMember(24)]
	public int maxLV;
	[JSonMember, Column("maxHP"), ProtoMember(25)]
	public int maxHP;
	[JSonMember, Column("maxATK"), ProtoMember(26)]
	public int maxATK;
	[JSonMember, Column("maxDEF"), ProtoMember(27)]
	public int maxDEF;
	[JSonMember, Column("maxalc"), ProtoMember(28)]
	public int maxALC;

	[JSonMember, Column("seCost"), ProtoMember(29)]
	public int seCost;
	[JSonMember, Column("sdGain"), ProtoMember(30)]
	public int sdGain;

	[JSonMember, Column("leaderSkillID"), ProtoMember(31)]
	public int leaderSkillID;
	[JSonMember, Column("activeCharSkill1ID"), ProtoMember(32)]
	public int activeCharSkill1ID;
	[JSonMember, Column("activeCharSkill2ID"), ProtoMember(33)]
	public int activeCharSkill2ID;
	[JSonMember, Column("passiveCharSkill1ID"), ProtoMember(34)]
	public int passiveCharSkill1ID;
	[JSonMember, Column("passiveCharSkill2ID"), ProtoMember(35)]
	public int passiveCharSkill2ID;
	[JSonMember, Column("passiveCharSkill3ID"), ProtoMember(36)]
	public int passiveCharSkill3ID;
	[JSonMember, Column("alchemySkill1ID"), ProtoMember(37)]
	public int alchemySkill1ID;
	[JSonMember, Column("alchemySkill2ID"), ProtoMember(38)]
	public int alchemySkill2ID;
	[JSonMember, Column("activeComboSkill1ID"), ProtoMember(39)]
	public int activeComboSkill1ID;
	[JSonMember, Column("activeComboSkill2ID"), ProtoMember(40)]
	public int activeComboSkill2ID;
	[JSonMember, Column("activeComboSkill3ID"), ProtoMember(41)]
	public int activeComboSkill3ID;
	[JSonMember, Column("passiveComboSkill1ID"), ProtoMember(42)]
	public int passiveComboSkill1ID;
	[JSonMember, Column("passiveComboSkill2ID"), ProtoMember(43)]
	public int passiveComboSkill2ID;
	[JSonMember, Column("passiveComboSkill3ID"), ProtoMember(44)]
	public int passiveComboSkill3ID;
	[JSonMember, Column("alchemyComboSkill1ID"), ProtoMember(45)]
	public int alchemyComboSkill1ID;
	[JSonMember, Column("alchemyComboSkill2ID"), ProtoMember(46)]
	public int alchemyComboSkill2ID;
	[JSonMember, Column("alchemyComboSkill3ID"), ProtoMember(47)]
	public int alchemyComboSkill3ID;

	[JSonMember, Column("normalATKAnim1ID"), ProtoMember(48)]
	public int normalATKAnim1ID;
	[JSonMember, Column("normalATKAnim2ID"), ProtoMember(49)]
	public int normalATKAnim2ID;
	[JSonMember, Column("normalATKAnim3ID"), ProtoMember(50)]
	public int normalATKAnim3ID;

	[JSonMember, Column("maidDescID"), ProtoMember(51)]
	public string maidDescID;

	[JSonMember, Column("voice"), ProtoMember(52)]
	public string voice;

	[JSonMember, Column("CollectId"), ProtoMember(53)]
	public int collectId;

	[JSonMember, Column("isBornHuman"), ProtoMember(54)]
	public int isBornHuman;

	[JSonMember, Column("maidEvolveLevel"), ProtoMember(55)]
	public int maidEvolveLevel;

	[JSonMember, Column("maidType"), ProtoMember(56)]
	public int maidType;

	[JSonMember, Column("seGoldCost"), ProtoMember(57)]
	public int seGoldCost;

	[JSonMember, Column("canSoulSacrifice"), ProtoMember(58)]
	public int canSoulSacrifice;

	// cached
	public SkillConfigure m_leaderSkillConf;
	/// <summary>
	/// These caches are built on the first property access and never reset, so skill ID fields
	/// edited afterwards are not reflected.
	/// </summary>
	SkillConfigure[] m_maidSkillConfs;
	SkillConfigure[] m_maidComboConfs;
	AlchemySkillConfigure[] m_alchemySkillConfs;
	AlchemySkillConfigure[] m_alchemyComboConfs;
	int[] m_activeSkills;
	int[] m_passiveSkills;


	/// <summary>
	/// When the localized title is empty, only the localized name is returned; otherwise the two
	/// are joined with "・".
	/// </summary>
	public string FullName
	{
		get
		{
			string localizedTitle = Localization.instance.Get(this.title);
			return (string.IsNullOrEmpty(localizedTitle)) ?
					Localization.instance.Get(this.name) :
					localizedTitle + "・" + Localization.instance.Get(this.name);
		}
	}

	/// <summary>
	/// Nature and Type cast without range checks, so a number outside the enum passes through
	/// unchanged in both directions.
	/// </summary>
	public E_MaidNature Nature
	{
		get
		{
			return (E_MaidNature)nature;
		}
		set
		{
			nature = (int)value;
		}
	}

	public E_MaidType Type
	{
		get
		{
			return (E_MaidType)maidType;
		}
		set
		{
			maidType = (int)value;
		}
	}

	/// <summary>
	/// growType 0 is average, any value up to 7 (negatives included) is early, and anything above 7
	/// is late.
	/// </summary>
	public string GrowthTypeSpriteName
	{
		get
		{
			if (growType == 0)
			{
				return "icon_GrowAverage";
			} 
			else if (growType <= 7)
			{
				return "icon_GrowEarly";
			} 
			else
			{
				return "icon_GrowLate";
			}
		}
	}

	/// <summary>
	/// growType picks the row and index picks the stat, so one growType can give HP, ATK and DEF
	/// different curves.
	/// </summary>
	public E_MaidGrowth GetGrowthType(E_MaidGrowthIndex index)
	{
		return MaidExtension.s_growthTypes[growType][(int)index];
	}
	

	/// <summary>
	/// With startHP 100, maxHP 1000, maxLV 10 and an Early HP curve, level 2 with no souls gives
	/// 263.
	/// </summary>
	public int GetCardHealth(int curLv, int SCCount)
	{
		E_MaidGrowth type = GetGrowthType(E_MaidGrowthIndex.HP);
		return GetCardAttributes(type, startHP, maxHP, curLv, maxLV, SCCount);
	}

	public int GetCardAttack(int curLv, int SCCount)
	{
		E_MaidGrowth type = GetGrowthType(E_MaidGrowthIndex.ATK);
		return GetCardAttributes(type, startATK, maxATK, curLv, maxLV, SCCount);
	}

	public int GetCardDefence(int curLv, int SCCount)
	{
		E_MaidGrowth type = GetGrowthType(E_MaidGrowthIndex.DEF);
		return GetCardAttributes(type, startDEF, maxDEF, curLv, maxLV, SCCount);
	}

	/// <summary>
	/// The alchemy stat takes its curve straight from alcType and passes 0 souls, so soul count
	/// never raises it.
	/// </summary>
	public int GetCardAlchemyValue(int curLv)
	{
		E_MaidGrowth type = (E_MaidGrowth)alcType;
		return GetCardAttributes(type, startALC, maxALC, curLv, maxLV, 0);
	}

	/// <summary>
	/// Form 0 gives pic1 and 1 gives pic2; every other value, negatives included, gives pic3.
	/// GetAttackAnim maps forms the same way.
	/// </summary>
	public string GetSpriteName(int form)
	{
		return (form == 0) ? this.pic1 : ((form == 1) ? this.pic2 : this.pic3);
	}

	public int GetAttackAnim(int form)
	{
		return form == 0 ? normalATKAnim1ID : (form == 1 ? normalATKAnim2ID : normalATKAnim3ID);
	}

	/// <summary>
	/// Interpolates a stat between initVal and maxVal by level, then applies the soul bonus. Level
	/// 1 yields initVal on every curve, and any level at or above maxLv yields maxVal exactly.
	/// </summary>
	static int GetCardAttributes(E_MaidGrowth growthType, int initVal, int maxVal, int curLv, int maxLv, int SCCount)
	{
		float attrValue = 0.0f;
		// This cap is the only way maxVal is reached; the curve formulas themselves stop short of
		// it at maxLv.
		if (curLv >= maxLv)
		{
			attrValue = maxVal;
		} 
		else
		{
			float delta = 0;
			switch (growthType)
			{
			case E_MaidGrowth.Early:
				// Early gains are large at first and shrink with level. With initVal 100, maxVal
				// 1000 and maxLv 10, delta is 900/55 ≈ 16.36. Level 2 gives 100 + 16.36*10 ≈ 263,
				// and level 9 gives 100 + 16.36*52 ≈ 950.
				delta = (maxVal - initVal) / (((maxLv + 1f) * maxLv) / 2f);
				attrValue = initVal + delta * ((curLv - 1f) * (maxLv + 2f) - ((1f + curLv) * curLv / 2f - 1));
				break;
			case E_MaidGrowth.Average:
				// A maxLv of 1 or less would make the divisor zero or negative, so the start value
				// is used. Otherwise growth is linear; with the same numbers delta is 100 and
				// level 5 gives 500.
				if (maxLv <= 1)
				{
					attrValue = initVal;
				} 
				else
				{
					delta = (maxVal - initVal) / (maxLv - 1f);
					attrValue = initVal + delta * (curLv - 1f);
				}
				break;
			case E_MaidGrowth.Late:
				delta = (maxVal - initVal) / (((maxLv + 1f) * maxLv) / 2f);
				// Late gains are small at low levels and grow later, mirroring Early. With the same
				// numbers, level 2 gives 100 + 16.36*2 ≈ 132, and level 9 gives 100 + 16.36*44 ≈ 820.
				attrValue = initVal + delta * ((1f + curLv) * curLv / 2f - 1);
				break;
			// Any growth value outside the three cases throws, including a bad alcType from
			// GetCardAlchemyValue, but only below the level cap.
			default:
				throw new System.ArgumentException("invalid growthType : " + growthType);
			}
		}
		// The bonus applies after the cap too, so maxVal 1000 with 3 souls becomes 1060.
		attrValue = attrValue * (1 + SCCount * 0.02f/*every soul increase attribute in 2%*/);
		// The cast truncates toward zero, so 263.6 becomes 263.
		return (int)attrValue;
	}

	/// <summary>
	/// IDs of zero or less mean an empty slot and are skipped, and IDs with no matching skill row
	/// are dropped silently. The built list is therefore compacted, and its positions do not match
	/// the source slot numbers.
	/// </summary>
	public static void AddSkillConf(ref List<SkillConfigure> skillConfs, int skillID)
	{
		if (skillID <= 0)
		{
			return;
		}

		SkillConfigure skillConf = StaticConfigure.ins.skills.Find(x => x.id == skillID);
		if (skillConf != null)
		{
			skillConfs.Add(skillConf);
		}
	}

	static void AddAlchemySkillConf(ref List<AlchemySkillConfigure> skillConfs, int skillID)
	{
		if (skillID <= 0)
		{
			return;
		}
		
		AlchemySkillConfigure skillConf = StaticConfigure.ins.alchemySkills.Find(x => x.id == skillID);
		if (skillConf != null)
		{
			skillConfs.Add(skillConf);
		}
	}

	public SkillConfigure LeaderSkillConf
	{
		get
		{
			// A leader skill id with no matching row leaves the cache null, so the search runs
			// again on every access.
			if (m_leaderSkillConf == null && this.leaderSkillID > 0)
			{
				m_leaderSkillConf = StaticConfigure.ins.skills.Find(x => x.id == this.leaderSkillID);
			}
			return m_leaderSkillConf;
		}
	}

	public SkillConfigure[] MaidSkillConfs
	{
		get
		{
			// Active skills come before passive ones in the array, each group in slot order. An
			// empty result is cached as a zero-length array, so the list is built only once.
			if (m_maidSkillConfs == null)
			{
				List<SkillConfigure> skillConfs = new List<SkillConfigure>();
				AddSkillConf(ref skillConfs, this.activeCharSkill1ID);
				AddSkillConf(ref skillConfs, this.activeCharSkill2ID);
				AddSkillConf(ref skillConfs, this.passiveCharSkill1ID);
				AddSkillConf(ref skillConfs, this.passiveCharSkill2ID);
				AddSkillConf(ref skillConfs, this.passiveCharSkill3ID);
				m_maidSkillConfs = skillConfs.ToArray();
			}
			return m_maidSkillConfs;
		}
	}

	public SkillConfigure[] MaidComboConfs
	{
		get
		{
			if (m_maidComboConfs == null)
			{
				List<SkillConfigure> skillConfs = new List<SkillConfigure>();
				AddSkillConf(ref skillConfs, this.activeComboSkill1ID);
				AddSkillConf(ref skillConfs, this.activeComboSkill2ID);
				AddSkillConf(ref skillConfs, this.activeComboSkill3ID);
				AddSkillConf(ref skillConfs, this.passiveComboSkill1ID);
				AddSkillConf(ref skillConfs, this.passiveComboSkill2ID);
				AddSkillConf(ref skillConfs, this.passiveComboSkill3ID);
				m_maidComboConfs = skillConfs.ToArray();
			}
			return m_maidComboConfs;
		}
	}



	public AlchemySkillConfigure[] AlchemySkillConfs
	{
		get
		{
			if (m_alchemySkillConfs == null)
			{
				List<AlchemySkillConfigure> skillConfs = new List<AlchemySkillConfigure>();
				AddAlchemySkillConf(ref skillConfs, this.alchemySkill1ID);
				AddAlchemySkillConf(ref skillConfs, this.alchemySkill2ID);
				m_alchemySkillConfs = skillConfs.ToArray();
			}
			return m_alchemySkillConfs;
		}
	}

	public AlchemySkillConfigure[] AlchemyComboConfs
	{
		get
		{
			if (m_alchemyComboConfs == null)
			{
				List<AlchemySkillConfigure> skillConfs = new List<AlchemySkillConfigure>();
				AddAlchemySkillConf(ref skillConfs, this.alchemyComboSkill1ID);
				AddAlchemySkillConf(ref skillConfs, this.alchemyComboSkill2ID);
				AddAlchemySkillConf(ref skillConfs, this.alchemyComboSkill3ID);
				m_alchemyComboConfs = skillConfs.ToArray();
			}
			return m_alchemyComboConfs;
		}
	}

	/// <summary>
	/// Unlike MaidSkillConfs, this keeps raw positive IDs without checking that a skill row exists.
	/// </summary>
	public int[] ActiveSkills
	{
		get
		{
			if (m_activeSkills == null)
			{
				List<int> skills = new List<int>();
				if (this.activeCharSkill1ID > 0)
				{
					skills.Add(this.activeCharSkill1ID);
				}
				if (this.activeCharSkill2ID > 0)
				{
					skills.Add(this.activeCharSkill2ID);
				}
				m_activeSkills = skills.ToArray();
			}
			return m_activeSkills;
		}
	}

	public int[] PassiveSkills
	{
		get
		{
			if (m_passiveSkills == null)
			{
				List<int> skills = new List<int>();
				if (this.passiveCharSkill1ID > 0)
				{
					skills.Add(this.passiveCharSkill1ID);
				}
				if (this.passiveCharSkill2ID > 0)
				{
					skills.Add(this.passiveCharSkill2ID);
				}
				if (this.passiveCharSkill3ID > 0)
				{
					skills.Add(this.passiveCharSkill3ID);
				}
				m_passiveSkills = skills.ToArray();
			}
			return m_passiveSkills;
		}
	}

	/// <summary>
	/// health, attack and defence are used as given rather than recomputed, so the caller must
	/// derive them, for example with GetCardHealth for the same level and soul count. Form selects
	/// the sprite and attack animation; only form 0 sets playVoice to 0.
	/// </summary>
	public BattleUnit.ConfInfo GetConfInfo(int curLv, int health, int attack, int defence, int form, int SGCount)
	{
		string spriteName = GetSpriteName(form);
		int playVoice = form == 0 ? 0 : 1;
		int attackAnim = GetAttackAnim(form);

		// Maids with no boss attack ratio row get an empty array rather than null.
		BossAtkRatio[] l_bossAtkRatio = new BossAtkRatio[0];
		MaidBossAtkRatioConfigure l_maidBossAtkConf = StaticConfigure.ins.maidBossAtkRatio.Find(x => x.id == id);
		if (l_maidBossAtkConf != null)
		{
			l_bossAtkRatio = l_maidBossAtkConf.bossAtkRatio;
		}

		// The skill arrays are copied so the battle unit cannot alter the cached arrays.
		return new BattleUnit.ConfInfo
		{
			nature = Nature,
			maxLV = maxLV,
			rarity = rarity,
			hp = health,
			atk = attack,
			def = defence,
			spriteName = spriteName,
			activeSkills = new List<int>(ActiveSkills).ToArray(),
			passiveSkills = new List<int>(PassiveSkills).ToArray(),
			voice = voice,
			playVoice = playVoice,
			attackAnim = attackAnim,
			name = FullName,
			curMaxLV = MaidInfo.GetCurMaxLevel(maxLV, soulGivenCount, SGCount),
			canSoulCombine = canSoulCombine,
			bossAtkRatio = l_bossAtkRatio,
		};
	}
}

/// <summary>
/// One row per rarity and level, giving the experience needed for the next level.
/// </summary>
[JSonSerializable, ProtoContract]
public class MaidLevelConfigure
{
	[JSonMember, Column("Rarity"), ProtoMember(1)]
	public int rarity;
	[JSonMember, Column("level"), ProtoMember(2)]
	public int level;
	[JSonMember, Column("NextExp"), ProtoMember(3)]
	public int nextExp;
}

[JSonSerializable, ProtoContract]
public class PVPMaidConfigure
{
	[JSonMember, Column("id"), ProtoMember(1)]
	public int id;
	[JSonMember, Column("name"), ProtoMember(2)]
	public string name;
	[JSonMember, Column("pieceIcon"), ProtoMember(3)]
	public string pieceIcon;
	[JSonMember, Column("stoneIcon"), ProtoMember(4)]
	public string stoneIcon;
	[JSonMember, Column("unlockLv"), ProtoMember(5)]
	public int unlockLv;
	[JSonMember, Column("normalMaidID"), ProtoMember(6)]
	public int normalMaidID;
	[JSonMember, Column("specialMaidID"), ProtoMember(7)]
	public int specialMaidID;
	[JSonMember, Column("desc"), ProtoMember(8)]
	public string desc;

	/// <summary>
	/// Lookups that find no maid leave these null, so the search repeats on each access.
	/// </summary>
	MaidConfigure m_cachedNormalConf;
	MaidConfigure m_cachedSpecialConf;

	/// <summary>
	/// Resolves the maid row for normalMaidID; CachedSpecialConf does the same for specialMaidID.
	/// </summary>
	public MaidConfigure CachedNormalConf
	{
		get
		{
			if (m_cachedNormalConf == null)
			{
				m_cachedNormalConf = StaticConfigure.ins.maids.Find(x => x.id == normalMaidID);
			}
			return m_cachedNormalConf;
		}
	}

	public MaidConfigure CachedSpecialConf
	{
		get
		{
			if (m_cachedSpecialConf == null)
			{
				m_cachedSpecialConf = StaticConfigure.ins.maids.Find(x => x.id == specialMaidID);
			}
			return m_cachedSpecialConf;
		}
	}
}

[JSonSerializable, ProtoContract]
public class PVEChipConfigure
{
	[JSonMember, Column("id"), ProtoMember(1)]
	public int pveChipID;
	[JSonMember, Column("maidID"), ProtoMember(2)]
	public int maidID;
	[JSonMember, Column("requireChips"), ProtoMember(3)]
	public int requireChips;

	ItemConfigure m_itemConf;
	MaidConfigure m_maidConf;

	public ItemConfigure CachedItemConf
	{
		get
		{
			if (m_itemConf == null)
			{
				// The chip's own id is matched against ItemId, so each chip row must share its id
				// with an item row.
				m_itemConf = StaticConfigure.ins.items.Find(x => x.ItemId == pveChipID);
			}
			return m_itemConf;
		}
	}

	public MaidConfigure CachedMaidConf
	{
		get
		{
			if (m_maidConf == null)
			{
				// maidID links the chip to the maid row it belongs to; requireChips is the count
				// stored for that maid.
				m_maidConf = StaticConfigure.ins.maids.Find(x => x.id == maidID);
			}
			return m_maidConf;
		}
	}
}

[JSonSerializable, ProtoContract]
public class PVPTempleConfigure
{
	[JSonMember, Column("id"), ProtoMember(1)]
	public int id;
	[JSonMember, Column("unlockLv"), ProtoMember(2)]
	public int unlockLv;
	[JSonMember, Column("costType"), ProtoMember(3)]
	public int costType;
	[JSonMember, Column("cost"), ProtoMember(4)]
	public int cost;
	[JSonMember, Column("guideTimes"), ProtoMember(5)]
	public int guideTimes;
	[JSonMember, Column("maxGuideTimes"), ProtoMember(6)]
	public int maxGuideTimes;

	/// <summary>
	/// costType 0 charges cost in gold and 1 in silver; any other costType makes both properties
	/// return 0.
	/// </summary>
	public int guideCostGoldCoin
	{
		get
		{
			return costType == 0 ? cost : 0;
		}
	}

	public int guideCostSilverCoin
	{
		get
		{
			return costType == 1 ? cost : 0;
		}
	}
}
