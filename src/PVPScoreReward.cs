/*
 * Config row pairing a Score, stored under the column named value, with a RewardID, mapped for
 * SQL, protobuf and JSON.
 */
using UnityEngine;
using ProtoBuf;
using CodeTitans.JSon;

[ProtoContract]
[JSonSerializable]
public class PVPScoreReward
{
    #region save for sql  

    [JSonMember]
    [ProtoMember(1)]
    [Column("id")]
    public int ID;

    [Column("value")]
    [JSonMember]
    [ProtoMember(2)]
    public int Score;

    [Column("RewardID")]
    [JSonMember]
    [ProtoMember(3)]
    public int RewardID;

    #endregion
}
