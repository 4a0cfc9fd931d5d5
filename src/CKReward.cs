/*
 * Describes one reward as a type, id and count that serialize to both JSON and protobuf, and turns
 * it into an icon and a display name. CachedConf lazily resolves the static configuration row for
 * item, maid and chip rewards, and both SetTexture and Name read from it. GetRewards builds a
 * reward list from a server change payload by comparing new currency totals against a snapshot
 * taken earlier with ProfileBackup.
 */
using System.Collections.Generic;
using CodeTitans.JSon;
using SimpleJson;
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
using UnityObject = UnityEngine.Object;

[JSonSerializableAttribute]
[ProtoContract]
public class CKReward
{
    [JSonMember]
    [ProtoMember(1)]
    public int type;
    [JSonMember]
    [ProtoMember(2)]
    public int id;
    [JSonMember]
    [ProtoMember(3)]
    public int count;

    public enum E_Type : int
    {
        Item = 1,
        Maid = 2,
        Money = 3,
        Gold = 4,
        FriendPoint = 5,
        Ticket = 6,
        Chip = 7
    };

    /// <summary>
    /// Maid icons are 100 by 86 and all others 86 by 86, before SetTexture multiplies them by its
    /// scale.
    /// </summary>
    private static readonly Vector3 MAID_ICON_SIZE = new Vector3(100.0f, 86.0f, 1.0f);
    private static readonly Vector3 OTHER_ICON_SIZE = new Vector3(86.0f, 86.0f, 1.0f);

    public E_Type Type { get { return (E_Type)type; } set { type = (int)value; } }

    /// <summary>
    /// Filled on the first read of CachedConf and never cleared, so Type and id must be set before
    /// that first read.
    /// </summary>
    private object m_cachedConf = null;
    public object CachedConf
    {
        get
        {
            // A null result is looked up again on every read, so currency types and ids missing
            // from the tables repeat the switch each time.
            if (m_cachedConf == null)
            {
                switch (Type)
                {
                    case E_Type.Item:
                        m_cachedConf = StaticConfigure.ins.items.Find(x => x.ItemId == this.id);
                        break;
                    case E_Type.Maid:
                        m_cachedConf = StaticConfigure.ins.maids.Find(x => x.id == this.id);
                        break;
                    case E_Type.Chip:
                        m_cachedConf = StaticConfigure.ins.pvpMaidConf.Find(x => x.id == this.id);
                        break;
                        
                    default:
                        break;
                }
            }
            return m_cachedConf;
        }
    }

    public void SetTexture(UITexture uiTexture, float scale)
    {
        // With scale 0.5 a maid icon is set to 50 by 43 and any other icon to 43 by 43.
        switch (Type)
        {
            case E_Type.Item:
                // Item, maid and chip rewards whose configuration is not found leave the texture
                // untouched.
                if (this.CachedConf != null)
                {
                    UIItemIcon96.SetTexture(uiTexture, ((ItemConfigure)CachedConf).ItemIcon).
                        SetSize(OTHER_ICON_SIZE * scale);
                }
                break;

            case E_Type.Maid:
                if (this.CachedConf != null)
                {
                    UIMaidIcon128.SetTexture(uiTexture, ((MaidConfigure)CachedConf).GetSpriteName(0)).
                        SetSize(MAID_ICON_SIZE * scale);
                }
                break;

            case E_Type.Money:
                UIItemIcon96.SetTexture(uiTexture, "player_carriageCoin").
                    SetSize(OTHER_ICON_SIZE * scale);
                break;

            case E_Type.Gold:
                UIItemIcon96.SetTexture(uiTexture, "player_goldCoin").
                    SetSize(OTHER_ICON_SIZE * scale);
                break;

            case E_Type.FriendPoint:
                UIItemIcon96.SetTexture(uiTexture, "player_friendPoint").
                    SetSize(OTHER_ICON_SIZE * scale);
                break;

            case E_Type.Ticket:
                UIItemIcon96.SetTexture(uiTexture, "player_gachaTicket").
                    SetSize(OTHER_ICON_SIZE * scale);
                break;
            case E_Type.Chip:
                if (this.CachedConf != null)
                {
                    UIChipIcon128.SetTexture(uiTexture, ((PVPMaidConfigure)CachedConf).pieceIcon).
                        SetSize(OTHER_ICON_SIZE * scale);
                }
                break;
            default:
                break;
        }
    }

    public string Name
    {
        get
        {
            switch (Type)
            {
                case E_Type.Item:
                    // Falls back to a type prefix plus the id, e.g. item 42 without a
                    // configuration row yields "item_42".
                    return CachedConf != null ? Localization.instance.Get((CachedConf as ItemConfigure).ItemName) : "item_" + id;

                case E_Type.Maid:
                    // Maid names come from FullName as they are, while item and chip names go
                    // through localization.
                    return CachedConf != null ? (CachedConf as MaidConfigure).FullName : "maid_" + id;

                case E_Type.Money:
                    return Localization.instance.Get("EXPLORE_Coin");

                case E_Type.Gold:
                    return Localization.instance.Get("EXPLORE_Gold");

                case E_Type.FriendPoint:
                    return Localization.instance.Get("GACHA_Friend");

                case E_Type.Ticket:
                    return Localization.instance.Get("BAG_GachaTicket");
                case E_Type.Chip:
                    return CachedConf != null ? Localization.instance.Get((CachedConf as PVPMaidConfigure).name) : "chip_" + id;
                default:
                    // Any value outside E_Type gives an empty name.
                    return string.Empty;
            }
        }
    }

    /// <summary>
    /// Copies only the four currency totals that GetRewards compares; take it before the request
    /// whose result is later passed to GetRewards.
    /// </summary>
    public static ProfileInfo ProfileBackup(ProfileInfo profile)
    {
        return new ProfileInfo()
        {
            money = profile.money,
            gold = profile.gold,
            FP = profile.FP,
            gachaticket = profile.gachaticket
        };
    }

    /// <summary>
    /// Returns items, then maids, then money, gold, friend points, tickets and finally chips;
    /// currency rewards keep id 0. oldPlayerProfile must be non-null whenever the payload carries a
    /// profile.
    /// </summary>
    public static List<CKReward> GetRewards(ProfileInfo oldPlayerProfile, JsonObject playerChangeData)
    {
        List<CKReward> rewards = new List<CKReward>();

        // The same JSON is parsed twice, once as RespPlayerViewChange for the item and maid lists
        // and once as RespPlayerChange for profile totals and added chips.
        RespPlayerViewChange viewChange = playerChangeData.ToString().FromJSonString<RespPlayerViewChange>();
        if (viewChange != null)
        {
            // items
            if (viewChange.itemView != null)
            {
                foreach (RespMaidIDCountPairs item in viewChange.itemView)
                {
                    // Item and maid amounts are taken as given, with no comparison to earlier
                    // totals.
                    rewards.Add(new CKReward()
                    {
                        Type = CKReward.E_Type.Item,
                        id = item.id,
                        count = item.amount
                    });
                }
            }

            // maids
            if (viewChange.maidView != null)
            {
                foreach (RespMaidIDCountPairs maid in viewChange.maidView)
                {
                    rewards.Add(new CKReward()
                    {
                        Type = CKReward.E_Type.Maid,
                        id = maid.id,
                        count = maid.amount
                    });
                }
            }
        }

        RespPlayerChange profileData = playerChangeData.ToString().FromJSonString<RespPlayerChange>();
        if (profileData != null)
        {
            if (profileData.profile != null)
            {
                // carriage(money)
                if (profileData.profile.money != -1 && (profileData.profile.money - oldPlayerProfile.money) > 0)
                {
                    rewards.Add(new CKReward()
                    {
                        Type = CKReward.E_Type.Money,
                        count = profileData.profile.money - oldPlayerProfile.money
                    });
                }

                // gold(dia)
                if (profileData.profile.gold != -1 && (profileData.profile.gold - oldPlayerProfile.gold) > 0)
                {
                    rewards.Add(new CKReward()
                    {
                        Type = CKReward.E_Type.Gold,
                        count = profileData.profile.gold - oldPlayerProfile.gold
                    });
                }

                // friendPoint
                if (profileData.profile.FP != -1 && (profileData.profile.FP - oldPlayerProfile.FP) > 0)
                {
                    rewards.Add(new CKReward()
                    {
                        Type = CKReward.E_Type.FriendPoint,
                        count = profileData.profile.FP - oldPlayerProfile.FP
                    });
                }

                // ticket
                if (profileData.profile.gachaticket != -1 && (profileData.profile.gachaticket - oldPlayerProfile.gachaticket) > 0)
                {
                    rewards.Add(new CKReward()
                    {
                        Type = CKReward.E_Type.Ticket,
                        count = profileData.profile.gachaticket - oldPlayerProfile.gachaticket
                    });
                }

            }

            //chip
            if(profileData.chips_add != null)
            {
                // Each added chip becomes a Chip reward keyed by its configid.
                foreach (RespChipChange chip in profileData.chips_add)
                {
                    rewards.Add(new CKReward()
                    {
                        Type = CKReward.E_Type.Chip,
                        id = chip.configid,
                        count = chip.amount
                    });
                }
            }
        }
        // Empty when the payload has none of these sections or no currency rose.
        return rewards;
    }
}
