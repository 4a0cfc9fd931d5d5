/*
 * Holds one carriage's serialized record and derives its live status from the server clock and the
 * static configuration tables. The raw fields (state, times, extend counts) are kept as received.
 * Properties turn them into a collecting state, seat count, damage limit and cooldown-reset entry,
 * each bounded by the last entry (Tail) of the matching configuration array. The damage and
 * CD-clear counters read as zero once the server time passes ResetTime. Static helpers index the
 * player's carriageList and build a placeholder record for carriage slots the player does not own
 * yet.
 */
using CodeTitans.JSon;
using ProtoBuf;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

[ProtoContract]
[JSonSerializable]
public class CarriageInfo
{
    public enum E_State
    {
        Idle,//空闲状态
        Collecting,//采集状态
        ToHarvest,//采集完成可收获状态
    }
    #region field
    [JSonMember, ProtoMember(1)]
    public int id;//carriid
    [JSonMember, ProtoMember(2)]
    public int state;
    [JSonMember, ProtoMember(3)]
    public int seatExtendCount;//add carriage seat extend count
    /// <summary>
    /// Maid IDs seated in this carriage; it may be absent from the JSON, in which case it stays the
    /// empty array rather than null.
    /// </summary>
    [JSonMember(SuppressThrowWhenMissing = true), ProtoMember(4)]
    public long[] members = new long[0];
    [JSonMember, ProtoMember(5)]
    public int region;
    [JSonMember, ProtoMember(6)]
    public int clearCDCount;
    [JSonMember, ProtoMember(7)]
    public int damageIntensity;
    /// <summary>
    /// Raw time value, converted through ServerTime.CPPTime2DateTime by HarvestTime.
    /// </summary>
    [JSonMember, ProtoMember(8)]
    public int harvestTime;
    [JSonMember, ProtoMember(9)]
    public int resetTime;
    [JSonMember, ProtoMember(10)]
    public int intensityExtendCount;
    [JSonMember(SuppressThrowWhenMissing = true), ProtoMember(11)]
    public int unlocked;
    #endregion
    #region private
    #endregion
    #region property
    public CarriageInfo.E_State State
    {
        get
        {
            // A zero state is Idle whatever the time; any nonzero state reads as Collecting until
            // the server clock reaches HarvestTime, then as ToHarvest.
            return state == 0
                ? E_State.Idle
                : ServerTime.Now < HarvestTime
                ? E_State.Collecting
                : E_State.ToHarvest;
        }
    }
    public DateTime HarvestTime
    {
        get
        {
            return ServerTime.CPPTime2DateTime(harvestTime);
        }
    }
    public DateTime ResetTime
    {
        get
        {
            // The counters stay current for one day after the stored reset moment; if resetTime
            // converts to midnight of day D, ResetTime is midnight of day D+1.
            return ServerTime.CPPTime2DateTime(resetTime).AddDays(1);
        }
    }

    public static int MaxCarriageCount
    {
        get
        {
            // The limit is the last unlock entry's id plus one, so a table ending at id 3 allows 4
            // carriages.
            return StaticConfigure.ins.carriageUnlocks.Tail().id + 1;
        }
    }
    
    
    public static int GetCurCarriageCount(PlayerInfo player)
    {
        return player.carriageList.Count;
    }

    public CarriageUnlockConfigure  GetCurUnlockConf(PlayerInfo player)
    {
        
        // Returns the first entry whose id is past the highest owned index; with 2 carriages
        // (indexes 0 and 1) that is the first entry with id greater than 1. Returns null when no
        // entry qualifies.
        foreach (CarriageUnlockConfigure conf in StaticConfigure.ins.carriageUnlocks)
        {
            if (conf.id > GetCurCarriageCount(player) - 1)
            {
                return conf;
            }
        }
        return null;
    }
    #region carriage seat extend info

    public static int MaxSeatCount
    {
        get
        {
            // The last add-seat entry's id is taken as the number of extra seats.
            return StaticConfigure.ins.carriageAttr.initSeatCount + StaticConfigure.ins.carriageAddSeats.Tail().id;
        }
    }
    public int CurSeatCount
    {
        get
        {
            // Extensions beyond the table's end never push the count above MaxSeatCount.
            return Mathf.Min(StaticConfigure.ins.carriageAttr.initSeatCount + seatExtendCount, MaxSeatCount);
        }
    }

    public CarriageAddSeatConfigure CurAddSeatConf
    {
        get
        {
            // Returns the next purchasable extension, which is the first entry whose id exceeds
            // the current count; after 2 extensions that is the first entry with id 3 or more.
            // Returns null past the table's end.
            foreach (CarriageAddSeatConfigure conf in StaticConfigure.ins.carriageAddSeats)
            {
                if (conf.id > seatExtendCount)
                {
                    return conf;
                }
            }
            return null;
        }
    }

    #endregion

    #region carriage damage extend info

    int clampedDamageExtendCount
    {
        get
        {
            // Bounded by the last entry's id so that CurDamageLimit cannot index past the table.
            return Mathf.Clamp(intensityExtendCount, 0, StaticConfigure.ins.carriageAddDamageLimits.Tail().id);
        }
    }
    public static int MaxDamageLimit
    {
        get
        {
            return StaticConfigure.ins.carriageAttr.initDamageLimit + StaticConfigure.ins.carriageAddDamageLimits.Tail().damageLimitBonus;
        }
    }
    public int CurDamageLimit
    {
        get
        {
            // The clamped count is used as a one-based position: after 1 extension entry [0]
            // supplies the bonus, and with 0 extensions only the base limit applies.
            return StaticConfigure.ins.carriageAttr.initDamageLimit + (clampedDamageExtendCount == 0 ? 0 : StaticConfigure.ins.carriageAddDamageLimits[clampedDamageExtendCount - 1].damageLimitBonus);
        }
    }


    public CarriageAddDamageLimitConfigure CurAddDamageLimitConf
    {
        get
        {
            // Same lookup as CurAddSeatConf, keyed on intensityExtendCount.
            foreach (CarriageAddDamageLimitConfigure conf in StaticConfigure.ins.carriageAddDamageLimits)
            {
                if (conf.id > intensityExtendCount)
                {
                    return conf;
                }
            }
            return null;
        }
    }

    #endregion

    #region carriage damage & cd reset info
    public int CurDamage
    {
        get
        {
            // Damage recorded before the reset boundary no longer counts once the server time
            // reaches ResetTime.
            return ServerTime.Now < ResetTime ? damageIntensity : 0;
        }
    }

    public int CDResetTimes
    {
        get
        {
            return ServerTime.Now < ResetTime ? clearCDCount : 0;
        }
    }

    public CarriageColldownResetConfigure CurCDResetConf
    {
        get
        {
            // Counts past the table's end reuse its last entry; with 5 entries and 7 resets, index
            // 4 is used.
            int clampedCDResetTimes = Mathf.Clamp(CDResetTimes, 0, StaticConfigure.ins.carriageCooldownResets.Length - 1);
            return StaticConfigure.ins.carriageCooldownResets[clampedCDResetTimes];
        }
    }
    #endregion

    #endregion

    #region function

    public static CarriageInfo GetCarriageInfo(PlayerInfo player, int carriageIndex)
    {
        // Out-of-range indexes snap to the first or last carriage slot.
        int clampedIndex = Mathf.Clamp(carriageIndex, 0, MaxCarriageCount - 1);
        if (clampedIndex >= player.carriageList.Count)
        {
            // Slots the player has not reached yet get a fresh record that is not added to the
            // list: its id is index + 1, it is Idle and it has no members.
            return new CarriageInfo()
            {
                id = clampedIndex + 1,
            };
        }
        return player.carriageList[clampedIndex];
    }

    public static CarriageInfo[] GetOtherCarriageInfos(PlayerInfo player, int carriageIndex)
    {
        int maxCarriageCount = MaxCarriageCount;
        int clampedIndex = Mathf.Clamp(carriageIndex, 0, maxCarriageCount - 1);
        // One slot fewer than the maximum, because the requested carriage is left out.
        CarriageInfo[] result = new CarriageInfo[maxCarriageCount - 1];
        int arrayIndex = 0;
        // With 3 carriages and index 1, this yields carriages 0 and 2 in that order.
        for (int i = 0; i < maxCarriageCount; i++)
        {
            if (i == clampedIndex)
            {
                continue;
            }
            result[arrayIndex] = GetCarriageInfo(player, i);
            arrayIndex++;
        }
        return result;
    }

    public List<MaidInfo> GetMaids(PlayerInfo player)
    {
        return MaidInfo.GetMaidsByID(player.maidList, members);
    }

    public static bool IsInCarriage(PlayerInfo player, long maidID)
    {
        // True when any owned carriage lists the maid ID among its members; placeholder slots are
        // not searched.
        return player.carriageList.Exists(x => x.members.Exists(maidID));
    }
    #endregion
}
