/*
 * Config row for one region with damage, duration, vip, background and name fields. RewardList
 * merges the rewards of every StaticConfigure.ins.carriageRewards entry whose region equals this
 * id, without duplicates.
 */
using UnityEngine;
using ProtoBuf;
using CodeTitans.JSon;
using System.Collections.Generic;

[ProtoContract]
[JSonSerializable]
public class CarriageRegionConfigure
{
    [JSonMember]
    [ProtoMember(1)]
    [Column("id")]
    public int id;

    [JSonMember]
    [ProtoMember(2)]
    [Column("damage")]
    public int damage;

    [JSonMember]
    [ProtoMember(3)]
    [Column("duration")]
    public int duration;

    [JSonMember]
    [ProtoMember(4)]
    [Column("vip")]
    public int vip;

    [JSonMember]
    [ProtoMember(5)]
    [Column("bgPic")]
    public string bg;

    [JSonMember]
    [ProtoMember(6)]
    [Column("RegionName")]
    public string name;


    /// <summary>
    /// Built on the first read of RewardList and never rebuilt, so it reflects carriageRewards as
    /// loaded at that moment.
    /// </summary>
    private List<CKReward> m_rewardList;
    public List<CKReward> RewardList
    {
        get
        {
            if (m_rewardList == null)
            {
                m_rewardList = new List<CKReward>();

                var rewards = StaticConfigure.ins.carriageRewards.FindAll(x => x.region == id);
                foreach (var rewardData in rewards)
                {
                    foreach (var reward in rewardData.RewardList)
                    {
                        // Duplicates are matched on type and id only, so the first one wins; type
                        // 1 id 5 count 10 followed by type 1 id 5 count 20 keeps only count 10.
                        if (m_rewardList.Exists(x => x.type == reward.type && x.id == reward.id))
                        {
                            continue;
                        }
                        m_rewardList.Add(reward);
                    }
                }
            }

            return m_rewardList;
        }
    }
}
