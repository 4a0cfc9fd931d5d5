/*
 * Holds one maid's saved state for protobuf and JSON and derives everything else from static
 * configuration. Each stat is a base value from the cached MaidConfigure plus a bonus from the
 * rarity's MaidEnhanceConfigure. The level cap is maxLV lowered by SOUL_GIVE_INCREASE for each
 * step SGCount is short of soulGivenCount. AddExp moves lv toward that cap through the per-rarity
 * level table, then UpdateForm resets form. Static helpers query and edit lists of maids and find
 * the combos a team fulfils.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using ProtoBuf;
using CodeTitans.JSon;

[ProtoContract]
[JSonSerializable]
public class MaidInfo
{
    public const int MAX_STRENGTHEN_MATERIAL_COUNT = 10;
    public const int MAX_SOUL_GIVE_MATERIAL_COUNT = 5;
    /// <summary>
    /// Each step of soulGivenCount that SGCount has not reached lowers the level cap by this many
    /// levels.
    /// </summary>
    public const int SOUL_GIVE_INCREASE = 5;

    [JSonMember]
    [ProtoMember(1)]
    public long id;
    [JSonMember]
    [ProtoMember(2)]
    public int configid;
    [ProtoMember(3), JSonMember(SuppressThrowWhenMissing=true)]
    public int lv = 1;
    [ProtoMember(4), JSonMember(SuppressThrowWhenMissing=true)]
    public int form;
    [JSonMember(SuppressThrowWhenMissing=true)]
    [ProtoMember(5)]
    public int SGCount;
    [JSonMember(SuppressThrowWhenMissing=true)]
    [ProtoMember(6)]
    public int exp;
    [JSonMember(SuppressThrowWhenMissing=true)]
    [ProtoMember(7)]
    public int SCCount;
    [ProtoMember(8), JSonMember(SuppressThrowWhenMissing = true)]
    public int towerDead;
    [JSonMember(SuppressThrowWhenMissing=true)]
    [ProtoMember(9)]
    public int ATKEnhanced;
    [JSonMember(SuppressThrowWhenMissing=true)]
    [ProtoMember(10)]
    public int DEFEnhanced;
    [JSonMember(SuppressThrowWhenMissing = true)]
    [ProtoMember(11)]
    public int HPEnhanced;
    [JSonMember(SuppressThrowWhenMissing = true)]
    [ProtoMember(12)]
    public int ALCEnhanced;

    private MaidConfigure m_cachedConf;
    /// <summary>
    /// Looks the config up by configid on first read. A failed lookup logs an error, stays null and
    /// is retried on the next read. Call ClearCacheInfo after changing configid, or the old config
    /// keeps being returned.
    /// </summary>
    public MaidConfigure CachedConf
    {
        get
        {
            if (m_cachedConf == null)
            {
                m_cachedConf = StaticConfigure.ins.maids.Find(x => x.id == this.configid);
                if (m_cachedConf == null)
                    Debug.LogError("Maid not found: " + configid);
            }
            return m_cachedConf;
        }
    }
    public void ClearCacheInfo()
    {
        m_cachedConf = null;
    }

    /// <summary>
    /// Each Card total is the base stat from config plus the enhancement bonus.
    /// </summary>
    public int CardHealth
    {
        get { return this.BaseHealth + this.EnhancedHealth; }
    }
    public int CardAttack
    {
        get { return this.BaseAttack + this.EnhancedAttack; }
    }
    public int CardDefence
    {
        get { return this.BaseDefence + this.EnhancedDefence; }
    }
    public int CardAlchemyValue
    {
        get { return this.BaseAlchemyValue + this.EnhancedAlchemyValue; }
    }

    /// <summary>
    /// SIZE and any other value fall to the default and give 0; the three sibling switch methods
    /// use the same mapping.
    /// </summary>
    public int GetCardAttribute(E_Attr attr)
    {
        switch (attr)
        {
            case E_Attr.atk:
                return CardAttack;
            case E_Attr.def:
                return CardDefence;
            case E_Attr.hp:
                return CardHealth;
            case E_Attr.alc:
                return CardAlchemyValue;
            default:
                return 0;
        }
    }

    public int GetEnhanceLevel(E_Attr attr)
    {
        switch (attr)
        {
            case E_Attr.atk:
                return this.ATKEnhanced;
            case E_Attr.def:
                return this.DEFEnhanced;
            case E_Attr.hp:
                return this.HPEnhanced;
            case E_Attr.alc:
                return this.ALCEnhanced;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Indexed by rarity - 1, so rarity 1 reads element 0; maidEnhances must be ordered by rarity
    /// starting at 1.
    /// </summary>
    public MaidEnhanceConfigure EnhanceConf
    {
        get
        {
            return StaticConfigure.ins.maidEnhances[this.CachedConf.rarity - 1];
        }
    }

    /// <summary>
    /// The bonus is gain per level times enhance level: HPUpPerLv 20 with HPEnhanced 3 adds 60.
    /// </summary>
    public int EnhancedHealth
    {
        get { return this.EnhanceConf.HPUpPerLv * this.HPEnhanced; }
    }
    public int EnhancedAttack
    {
        get { return this.EnhanceConf.ATKUpPerLv * this.ATKEnhanced; }
    }
    public int EnhancedDefence
    {
        get { return this.EnhanceConf.DEFUpPerLv * this.DEFEnhanced; }
    }
    public int EnhancedAlchemyValue
    {
        get { return this.EnhanceConf.ALCUpPerLv * this.ALCEnhanced; }
    }

    public int GetEnhancedAttribute(E_Attr attr)
    {
        switch (attr)
        {
            case E_Attr.atk:
                return EnhancedAttack;
            case E_Attr.def:
                return EnhancedDefence;
            case E_Attr.hp:
                return EnhancedHealth;
            case E_Attr.alc:
                return EnhancedAlchemyValue;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Health, attack and defence depend on lv and SCCount; alchemy value depends on lv only.
    /// </summary>
    public int BaseHealth
    {
        get { return this.CachedConf.GetCardHealth(this.lv, this.SCCount); }
    }
    public int BaseAttack
    {
        get { return this.CachedConf.GetCardAttack(this.lv, this.SCCount); }
    }
    public int BaseDefence
    {
        get { return this.CachedConf.GetCardDefence(this.lv, this.SCCount); }
    }
    public int BaseAlchemyValue
    {
        get { return this.CachedConf.GetCardAlchemyValue(this.lv); }
    }

    public int GetBaseAttribute(E_Attr attr)
    {
        switch (attr)
        {
            case E_Attr.atk:
                return BaseAttack;
            case E_Attr.def:
                return BaseDefence;
            case E_Attr.hp:
                return BaseHealth;
            case E_Attr.alc:
                return BaseAlchemyValue;
            default:
                return 0;
        }
    }

    public int SoulGiveCount
    {
        get
        {
            return SGCount;
        }
    }

    /// <summary>
    /// Clamped at 0, so an SGCount above soulGivenCount never lifts the cap past maxLV.
    /// </summary>
    public int SoulGiveCountLeft
    {
        get { return Math.Max(0, CachedConf.soulGivenCount - SGCount); }
    }

    /// <summary>
    /// Example: maxLV 60, soulGivenCount 3 and SGCount 1 leave 2 steps, so the cap is 60 - 2 * 5 =
    /// 50. At SGCount 3 it reaches 60.
    /// </summary>
    public int CurMaxLevel
    {
        get { return CachedConf.maxLV - SoulGiveCountLeft * SOUL_GIVE_INCREASE; }
    }

    /// <summary>
    /// The cap with SGCount 0, which is 45 in the example above. UpdateForm and CanChangeForm use
    /// it as their form threshold.
    /// </summary>
    public int InitMaxLevel
    {
        get { return CachedConf.maxLV - CachedConf.soulGivenCount * SOUL_GIVE_INCREASE; }
    }

    public bool CanStrengthen
    {
        get { return lv < CurMaxLevel; }
    }

    /// <summary>
    /// Requires a remaining step and lv at least InitMaxLevel, whose expression is written out
    /// here.
    /// </summary>
    public bool CanSoulGiven
    {
        get { return SoulGiveCountLeft > 0 && lv >= CachedConf.maxLV - CachedConf.soulGivenCount * SOUL_GIVE_INCREASE; }
    }

    /// <summary>
    /// Through AddExp, lv reaches maxLV only when SoulGiveCountLeft is 0.
    /// </summary>
    public bool CanSoulCombined
    {
        get { return CachedConf.canSoulCombine != 0 && lv >= CachedConf.maxLV; }
    }

    /// <summary>
    /// Wraps the cap in bracket colour tags. One colour is used once SGCount reaches
    /// soulGivenCount, another while it is partly used, and there are no tags at 0. For example, lv
    /// 40, cap 50 and SGCount 1 of 3 give 40/[00ff00]50[-].
    /// </summary>
    public string ColoredLevelText
    {
        get
        {
            string color = SGCount > 0
                ? (SGCount >= CachedConf.soulGivenCount ? "[ff0000]" : "[00ff00]")
                    : string.Empty;
            string postfix = SGCount > 0 ? "[-]" : string.Empty;
            return lv + "/" + color + CurMaxLevel + postfix;
        }
    }

    /// <summary>
    /// Same formula as CurMaxLevel for callers holding only config numbers; (60, 3, 1) gives 50.
    /// </summary>
    public static int GetCurMaxLevel(int maxLV, int maxSGCount, int SGCount)
    {
        return maxLV - Math.Max(0, maxSGCount - SGCount) * SOUL_GIVE_INCREASE;
    }

    /// <summary>
    /// A configid below 1 returns the string "null" without a config lookup, so no error is logged.
    /// </summary>
    public string SpriteName
    {
        get
        {
            if (this.configid < 1)
                return "null";

            return this.CachedConf.GetSpriteName(form);
        }
    }

    /// <summary>
    /// Total exp is mapped to a level through the rarity table. At or beyond CurMaxLevel, lv is
    /// pinned to the cap and exp is reset to that level's threshold, so surplus exp is dropped.
    /// Non-positive amounts return before form is touched.
    /// </summary>
    public void AddExp(int expToAdd)
    {
        if (expToAdd <= 0) return;

        int nextLevel = GetLevelByExp(this.CachedConf.rarity, this.exp + expToAdd);
        if (nextLevel >= this.CurMaxLevel)
        {
            this.lv = this.CurMaxLevel;
            this.exp = GetExpByLevel(this.CachedConf.rarity, this.lv);
        }
        else
        {
            this.lv = nextLevel;
            this.exp += expToAdd;
        }
        UpdateForm();
    }

    /// <summary>
    /// Recomputes form from current values only. Configs with isBornHuman set get 2. Rarity 1 gets
    /// 2 from InitMaxLevel, and other rarities get 2 once SGCount is positive. Otherwise form is 1
    /// from maidEvolveLevel and 0 below it.
    /// </summary>
    public void UpdateForm()
    {
        if (CachedConf.isBornHuman != 0)
        {
            this.form = 2;
            return;
        }
        if (this.CachedConf.rarity == 1)
        {
            if (lv >= InitMaxLevel)
                form = 2;
            else if (this.lv >= this.CachedConf.maidEvolveLevel)
                this.form = 1;
            else
                this.form = 0;
        }
        else
        {
            if (this.SGCount > 0)
                form = 2;
            else if (this.lv >= this.CachedConf.maidEvolveLevel)
                this.form = 1;
            else
                this.form = 0;
        }
    }

    /// <summary>
    /// Uses the same form-2 tests as UpdateForm, except that rarities other than 1 also need lv at
    /// InitMaxLevel.
    /// </summary>
    public bool CanChangeForm
    {
        get
        {
            if (CachedConf.isBornHuman != 0)
                return true;

            if (this.CachedConf.rarity == 1)
                return this.lv >= InitMaxLevel;
            else
                return this.lv >= InitMaxLevel && this.SGCount > 0;
        }
    }

    /// <summary>
    /// Copies current stats into a new BattleUnit with health starting full. Conf is then built
    /// from the copied values.
    /// </summary>
    public BattleUnit GetBattleUnit(int maidID, long playerID, int position, E_BattleUnitType attr)
    {
        BattleUnit unit = new BattleUnit();
        unit.m_guid = this.id;
        unit.m_playerID = playerID;
        unit.m_ownerID = playerID;
        unit.m_cardID = this.configid;
        unit.m_level = this.lv;
        unit.m_exp = this.exp;
        unit.m_attribute = (int)attr;

        unit.m_maxHealth = this.CardHealth;
        unit.m_health = unit.m_maxHealth;
        unit.m_attack = this.CardAttack;
        unit.m_defence = this.CardDefence;
        unit.m_position = position;
        unit.m_form = this.form;
        unit.m_SGCount = this.SGCount;
        unit.Conf = CachedConf.GetConfInfo(unit.m_level, unit.m_health, unit.m_attack, unit.m_defence, unit.m_form, unit.m_SGCount);

        return unit;
    }

    /// <summary>
    /// curLevel is recomputed from curExp first, so the value passed in has no effect. initExp is
    /// the exp already earned inside that level. With thresholds 0, 100, 250, 450 for levels 1 to
    /// 4, curExp 120 plus gainedExp 200 reaches 320, which is level 3. That gives initLevel 2,
    /// initExp 20, and an array holding the spans of levels 2 and 3: 150 and 200.
    /// </summary>
    public static LevelExpAnimData GetLevelExpAnimData(int rarity, int curLevel, int curMaxLevel, int curExp, int gainedExp)
    {
        curLevel = GetLevelByExp(rarity, curExp);
        LevelExpAnimData levelExpAnimData = new LevelExpAnimData()
        {
            initLevel = curLevel,
            initExp = Math.Max(0, curExp - GetExpByLevel(rarity, curLevel)),
            gainedExp = gainedExp
        };
        if (curLevel >= curMaxLevel)
        {
            levelExpAnimData.nextLevelExpArray = new int[0];
        }
        else
        {
            List<int> nextLevelExpList = new List<int>();
            int nextMaxLevel = GetLevelByExp(rarity, curExp + gainedExp);
            // One span per level from curLevel to the capped target inclusive, so the last entry
            // is the bar being filled when the gain ends.
            nextMaxLevel = nextMaxLevel > curMaxLevel ? curMaxLevel : nextMaxLevel;
            int gainedLevel = nextMaxLevel - curLevel;
            for (int i = 0; i <= gainedLevel; i++)
                nextLevelExpList.Add(GetExpByLevel(rarity, curLevel + i + 1) - GetExpByLevel(rarity, curLevel + i));
            levelExpAnimData.nextLevelExpArray = nextLevelExpList.ToArray();
        }
        return levelExpAnimData;
    }

    public static int GetMaxLevel(int rarity)
    {
        MaidLevelConfigure[] maidLevelConfs = StaticConfigure.ins.maidLevels.FindAll(x => x.rarity == rarity);
        return maidLevelConfs.Length;
    }

    /// <summary>
    /// Returns the exp at which a level starts, read from row level - 1. Level is clamped to 1
    /// through the row count, so 0 reads row 0, and 99 with 4 rows reads row 3.
    /// </summary>
    public static int GetExpByLevel(int rarity, int level)
    {
        MaidLevelConfigure[] maidLevelConfs = StaticConfigure.ins.maidLevels.FindAll(x => x.rarity == rarity);
        level = level < 1 ? 1 : level > maidLevelConfs.Length ? maidLevelConfs.Length : level;
        return maidLevelConfs[level - 1].nextExp;
    }

    /// <summary>
    /// Returns the first index i from 1 whose nextExp exceeds exp, which equals the level when row
    /// k holds level k + 1. With thresholds 0, 100, 250, 450, exp 120 gives 2, and 500 falls
    /// through to the last row's level, 4. Row 0 is never compared, so any exp under row 1's
    /// threshold is level 1.
    /// </summary>
    public static int GetLevelByExp(int rarity, int exp)
    {
        MaidLevelConfigure[] maidLevelConfs = StaticConfigure.ins.maidLevels.FindAll(x => x.rarity == rarity);
        int level = maidLevelConfs[maidLevelConfs.Length - 1].level;
        for (int i = 1; i < maidLevelConfs.Length; i++)
        {
            if (exp < maidLevelConfs[i].nextExp)
            {
                level = i;
                break;
            }
        }
        return level;
    }

    /// <summary>
    /// Leaves exp, SGCount and the enhancement levels at 0; guid widens to the long id.
    /// </summary>
    public static MaidInfo Create(int guid, int maidid, int maidlv, int maidform, int maidsccount)
    {
        return new MaidInfo() { id = guid, configid = maidid, lv = maidlv, form = maidform, SCCount = maidsccount };
    }

    /// <summary>
    /// The result follows the order of maidIDs, skips ids with no match and repeats a maid whose id
    /// is listed twice.
    /// </summary>
    public static List<MaidInfo> GetMaidsByID(List<MaidInfo> maidList, long[] maidIDs)
    {
        List<MaidInfo> result = new List<MaidInfo>();
        if (maidList == null || maidIDs == null || maidIDs.Length < 1) return result;
        for (int i = 0; i < maidIDs.Length; i++)
        {
            MaidInfo maid = maidList.Find(x => x.id == maidIDs[i]);
            if (maid != null)
                result.Add(maid);
        }
        return result;
    }

    /// <summary>
    /// Takes only the first maid for each config id, so two maids sharing a config return one.
    /// </summary>
    public static List<MaidInfo> GetMaidsByConfigID(List<MaidInfo> maidList, int[] confIDs)
    {
        List<MaidInfo> result = new List<MaidInfo>();
        if (maidList == null || confIDs == null || confIDs.Length < 1) return result;
        for (int i = 0; i < confIDs.Length; i++)
        {
            MaidInfo maid = maidList.Find(x => x.configid == confIDs[i]);
            if (maid != null)
                result.Add(maid);
        }
        return result;
    }

    public static List<MaidInfo> GetMaidsByConfigID(List<MaidInfo> maidList, MaidConfigure[] confs)
    {
        List<MaidInfo> result = new List<MaidInfo>();
        if (maidList == null || confs == null || confs.Length < 1) return result;
        for (int i = 0; i < confs.Length; i++)
        {
            MaidInfo maid = maidList.Find(x => x.configid == confs[i].id);
            if (maid != null)
                result.Add(maid);
        }
        return result;
    }

    public static List<long> GetMaidIDList(List<MaidInfo> maidList)
    {
        List<long> ids = new List<long>();
        if (maidList != null)
        {
            foreach (MaidInfo maid in maidList)
            {
                if (maid != null)
                    ids.Add(maid.id);
            }
        }
        return ids;
    }

    /// <summary>
    /// Removes in place. The i-- after RemoveAt makes the loop recheck slot i, which now holds the
    /// next maid: removing A from [A, B, C] leaves i at 0 for B.
    /// </summary>
    public static void RemoveMaids(List<MaidInfo> maidList, List<MaidInfo> maidInfoList)
    {
        if (maidList == null || maidInfoList == null || maidInfoList.Count < 1) return;
        for (int i = 0; i < maidList.Count; i++)
        {
            if (maidInfoList.Exists(x => x.id == maidList[i].id))
            {
                maidList.RemoveAt(i);
                i--;
            }
        }
    }

    public static void RemoveMaids(List<MaidInfo> maidList, MaidConfigure[] maidConfs)
    {
        if (maidList == null || maidConfs == null || maidConfs.Length < 1) return;
        for (int i = 0; i < maidList.Count; i++)
        {
            if (maidConfs.Exists(x => x.id == maidList[i].configid))
            {
                maidList.RemoveAt(i);
                i--;
            }
        }
    }

    public static void RemoveMaids(List<MaidInfo> maidList, long[] maidIDs)
    {
        if (maidList == null || maidIDs == null || maidIDs.Length < 1) return;
        for (int i = 0; i < maidList.Count; i++)
        {
            if (maidIDs.Exists(maidList[i].id))
            {
                maidList.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Removes only the first maid with that id.
    /// </summary>
    public static void RemoveMaids(List<MaidInfo> maidList, long maidID)
    {
        if (maidList == null) return;
        MaidInfo maid = maidList.Find(x => x.id == maidID);
        if (maid != null)
            maidList.Remove(maid);
    }

    public static void RemoveMaids(List<MaidInfo> maidList, Predicate<MaidInfo> match)
    {
        if (maidList == null || match == null) return;
        for (int i = 0; i < maidList.Count; i++)
        {
            if (match(maidList[i]))
            {
                maidList.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Sums carriagePoint over the list; an empty list gives 0.
    /// </summary>
    public static int GetCPByMaids(List<MaidInfo> maidList)
    {
        int cp = 0;
        foreach (MaidInfo maid in maidList)
            cp += maid.CachedConf.carriagePoint;
        return cp;
    }

    /// <summary>
    /// Gathers each distinct combo, by id, offered by any maid's config. It then keeps those whose
    /// every MaidConfs entry is among the team's config ids; only the keys of maidConfIDs matter.
    /// With maids of config 3 and 7, a combo needing 3 and 7 is kept and one needing 3 and 9 is
    /// dropped.
    /// </summary>
    public static List<SkillConfigure> GetBattleCombosByMaids(List<MaidInfo> maidList)
    {
        Dictionary<int, SkillConfigure> combos = new Dictionary<int, SkillConfigure>();
        Dictionary<int, int> maidConfIDs = new Dictionary<int, int>();
        foreach (MaidInfo maid in maidList)
        {
            if (!maidConfIDs.ContainsKey(maid.configid))
                maidConfIDs.Add(maid.configid, 0);
            foreach (SkillConfigure combo in maid.CachedConf.MaidComboConfs)
            {
                if (!combos.ContainsKey(combo.id))
                    combos.Add(combo.id, combo);
            }
        }

        List<SkillConfigure> combosList = new List<SkillConfigure>();
        foreach (KeyValuePair<int, SkillConfigure> kvp in combos)
        {
            SkillConfigure combo = kvp.Value;
            bool result = true;
            foreach (MaidConfigure maid in combo.MaidConfs)
            {
                if (!maidConfIDs.ContainsKey(maid.id))
                {
                    result = false;
                    break;
                }
            }
            if (result)
                combosList.Add(combo);
        }

        return combosList;
    }

    /// <summary>
    /// SIZE equals 4, the count of the stats before it, and maps to 0 in every switch.
    /// </summary>
    public enum E_Attr
    {
        atk,
        def,
        hp,
        alc,
        SIZE
    }
}
