/*
 * Config row for one carriage reward entry, with region, rare and nature values and up to eight
 * reward slots stored as flat type, ID, amount and price columns. RewardList turns the filled
 * slots into CKReward objects on first access and caches them. Its region and RewardList members
 * match the ones CarriageRegionConfigure reads from carriageRewards entries.
 */
using UnityEngine;
using ProtoBuf;
using CodeTitans.JSon;

[ProtoContract]
[JSonSerializable]
public class CarriageRewardConfigure
{
    [JSonMember]
    [ProtoMember(1)]
    [Column("id")]
    public int id;

    /// <summary>
    /// CarriageRegionConfigure selects carriageRewards entries by comparing a region field like
    /// this one with its own id.
    /// </summary>
    [JSonMember]
    [ProtoMember(2)]
    [Column("region")]
    public int region;

    [JSonMember]
    [ProtoMember(3)]
    [Column("rare")]
    public int rare;

    [JSonMember]
    [ProtoMember(4)]
    [Column("nature")]
    public int nature;

    /// <summary>
    /// Slots 0 to 7 each take four consecutive protobuf numbers (type, ID, amount, price) starting
    /// at 5, so slot n's type is member 5 + 4n. For example, slot 3's type is 17 and its price is
    /// 20.
    /// </summary>
    [JSonMember]
    [ProtoMember(5)]
    [Column("reward0Type")]
    public int reward0Type;

    [JSonMember]
    [ProtoMember(6)]
    [Column("reward0ID")]
    public int reward0ID;

    [JSonMember]
    [ProtoMember(7)]
    [Column("reward0Amount")]
    public int reward0Amount;

    [JSonMember]
    [ProtoMember(8)]
    [Column("reward0Price")]
    public int reward0Price;

    [JSonMember]
    [ProtoMember(9)]
    [Column("reward1Type")]
    public int reward1Type;

    [JSonMember]
    [ProtoMember(10)]
    [Column("reward1ID")]
    public int reward1ID;

    [JSonMember]
    [ProtoMember(11)]
    [Column("reward1Amount")]
    public int reward1Amount;

    [JSonMember]
    [ProtoMember(12)]
    [Column("reward1Price")]
    public int reward1Price;

    [JSonMember]
    [ProtoMember(13)]
    [Column("reward2Type")]
    public int reward2Type;

    [JSonMember]
    [ProtoMember(14)]
    [Column("reward2ID")]
    public int reward2ID;

    [JSonMember]
    [ProtoMember(15)]
    [Column("reward2Amount")]
    public int reward2Amount;

    [JSonMember]
    [ProtoMember(16)]
    [Column("reward2Price")]
    public int reward2Price;

    [JSonMember]
    [ProtoMember(17)]
    [Column("reward3Type")]
    public int reward3Type;

    [JSonMember]
    [ProtoMember(18)]
    [Column("reward3ID")]
    public int reward3ID;

    [JSonMember]
    [ProtoMember(19)]
    [Column("reward3Amount")]
    public int reward3Amount;

    [JSonMember]
    [ProtoMember(20)]
    [Column("reward3Price")]
    public int reward3Price;

    [JSonMember]
    [ProtoMember(21)]
    [Column("reward4Type")]
    public int reward4Type;

    [JSonMember]
    [ProtoMember(22)]
    [Column("reward4ID")]
    public int reward4ID;

    [JSonMember]
    [ProtoMember(23)]
    [Column("reward4Amount")]
    public int reward4Amount;

    [JSonMember]
    [ProtoMember(24)]
    [Column("reward4Price")]
    public int reward4Price;

    [JSonMember]
    [ProtoMember(25)]
    [Column("reward5Type")]
    public int reward5Type;

    [JSonMember]
    [ProtoMember(26)]
    [Column("reward5ID")]
    public int reward5ID;

    [JSonMember]
    [ProtoMember(27)]
    [Column("reward5Amount")]
    public int reward5Amount;

    [JSonMember]
    [ProtoMember(28)]
    [Column("reward5Price")]
    public int reward5Price;

    [JSonMember]
    [ProtoMember(29)]
    [Column("reward6Type")]
    public int reward6Type;

    [JSonMember]
    [ProtoMember(30)]
    [Column("reward6ID")]
    public int reward6ID;

    [JSonMember]
    [ProtoMember(31)]
    [Column("reward6Amount")]
    public int reward6Amount;

    [JSonMember]
    [ProtoMember(32)]
    [Column("reward6Price")]
    public int reward6Price;

    [JSonMember]
    [ProtoMember(33)]
    [Column("reward7Type")]
    public int reward7Type;

    [JSonMember]
    [ProtoMember(34)]
    [Column("reward7ID")]
    public int reward7ID;

    [JSonMember]
    [ProtoMember(35)]
    [Column("reward7Amount")]
    public int reward7Amount;

    [JSonMember]
    [ProtoMember(36)]
    [Column("reward7Price")]
    public int reward7Price;


    /// <summary>
    /// Filled on the first read of RewardList and never rebuilt, so later changes to the slot
    /// fields do not show in it. Every caller gets the same list instance, so adding to or removing
    /// from it changes what later callers see.
    /// </summary>
    private System.Collections.Generic.List<CKReward> m_rewardList;
    public System.Collections.Generic.List<CKReward> RewardList
    {
        get
        {
            if (m_rewardList == null)
            {
                m_rewardList = new System.Collections.Generic.List<CKReward>();
                // A type of 0 marks an empty slot and it is skipped; that slot's ID and amount are
                // ignored even if they are nonzero.
                if (reward0Type != 0)
                {
                    // Only type, ID and amount are copied into the reward; the slot's price, and
                    // this row's rare and nature, stay on the row.
                    m_rewardList.Add(new CKReward()
                        {
                            type = reward0Type,
                            id = reward0ID,
                            count = reward0Amount
                        });
                }
                // Slots are checked in order from 0 to 7, and an empty slot does not stop the
                // scan. With types 3, 0, 2 in slots 0 to 2, the list holds two rewards: slot 0's,
                // then slot 2's.
                if (reward1Type != 0)
                {
                    m_rewardList.Add(new CKReward()
                        {
                            type = reward1Type,
                            id = reward1ID,
                            count = reward1Amount
                        });
                }
                if (reward2Type != 0)
                {
                    m_rewardList.Add(new CKReward()
                        {
                            type = reward2Type,
                            id = reward2ID,
                            count = reward2Amount
                        });
                }
                if (reward3Type != 0)
                {
                    m_rewardList.Add(new CKReward()
                        {
                            type = reward3Type,
                            id = reward3ID,
                            count = reward3Amount
                        });
                }
                if (reward4Type != 0)
                {
                    m_rewardList.Add(new CKReward()
                        {
                            type = reward4Type,
                            id = reward4ID,
                            count = reward4Amount
                        });
                }
                if (reward5Type != 0)
                {
                    m_rewardList.Add(new CKReward()
                        {
                            type = reward5Type,
                            id = reward5ID,
                            count = reward5Amount
                        });
                }
                if (reward6Type != 0)
                {
                    m_rewardList.Add(new CKReward()
                        {
                            type = reward6Type,
                            id = reward6ID,
                            count = reward6Amount
                        });
                }
                // Slot 7 is the last one; a ninth slot would need new fields, protobuf numbers 37
                // to 40 and another block here.
                if (reward7Type != 0)
                {
                    m_rewardList.Add(new CKReward()
                        {
                            type = reward7Type,
                            id = reward7ID,
                            count = reward7Amount
                        });
                }
            }

            // A row whose types are all 0 returns an empty list, not null.
            return m_rewardList;
        }
    }
}
