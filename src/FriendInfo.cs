/*
 * Serializable summary of another player, carried over both JSON and protobuf through numbered
 * members. Display helpers fall back to a localized default signature and expose bFriend as 0 or
 * 1. The captain maid is rebuilt from nConfigID, nCaptainLv, nForm and nSCCount, then cached.
 * CreateByPlayer fills the same record from the local player's profile and captain maid.
 */
using CodeTitans.JSon;
using ProtoBuf;
using System;
using UnityEngine;

[Serializable, ProtoContract]
[JSonSerializable]
public class FriendInfo
{
    #region field
    [JSonMember, ProtoMember(1)]
    public long nDBID;
    [JSonMember, ProtoMember(2)]
    public int nLv;
    [JSonMember, ProtoMember(3)]
    public int nPKWin;
    [JSonMember, ProtoMember(4)]
    public int nPKLose;
    [JSonMember, ProtoMember(5)]
    public int nConfigID;	//is maid configure id
    [JSonMember, ProtoMember(6)]
    public int nCaptainLv;
    [JSonMember, ProtoMember(7)]
    public long nLastLogin;
    [JSonMember, ProtoMember(8)]
    public bool bFriend;
    [JSonMember, ProtoMember(9)]
    public int alchemyState;
    [JSonMember, ProtoMember(10)]
    public int nFriendCount;
    [JSonMember, ProtoMember(11)]
    public int nForm;
    [JSonMember, ProtoMember(12)]
    public int nSCCount;
    [JSonMember(SuppressThrowWhenMissing = true), ProtoMember(13)]
    public int nValueX;
    [JSonMember(SuppressThrowWhenMissing = true), ProtoMember(14)]
    public int nValueY;

    [JSonMember, ProtoMember(15)]
    public string sName;
    /// <summary>
    /// An empty default lets Signature fall back to the localized text when the member is missing.
    /// </summary>
    [JSonMember(SuppressThrowWhenMissing = true), ProtoMember(16)]
    public string sSignature = String.Empty;
    #endregion
    #region private

    private MaidInfo m_cachedMaid;
    #endregion
    #region property
    public string Signature
    {
        get
        {
            return string.IsNullOrEmpty(this.sSignature) ? Localization.instance.Get("PINFO_DefaultSignature") : this.sSignature;
        }
    }

    public int FriendVal
    {
        get
        {
            // Numeric form of bFriend: 1 for friends, 0 otherwise.
            return bFriend ? 1 : 0;
        }
    }

    public MaidInfo CachedMaid
    {
        get
        {
            // Built on first access only, with -1 as the id; later changes to the captain fields
            // are not reflected.
            if (m_cachedMaid == null)
            {
                m_cachedMaid = MaidInfo.Create(-1, nConfigID, nCaptainLv, nForm, nSCCount);
            }

            return m_cachedMaid;
        }
    }
    #endregion
    #region function
    public FriendInfo()
    {

    }
    
    public static FriendInfo CreateByPlayer(PlayerInfo player)
    {
        // nCaptainLv starts at 1 and nConfigID at 0; both keep these values if the captain maid is
        // not found.
        FriendInfo friend = new FriendInfo()
        {
            nDBID = player.id,
            nLv = player.profile.lv,
            nPKWin = player.profile.pkWin,
            nPKLose = player.profile.pkLose,
            nCaptainLv = 1,
            bFriend = true,
            sName = player.profile.name,
        };

        // The captain is matched by maid id against profile.captain.
        MaidInfo maid = player.maidList.Find(x => x.id == player.profile.captain);
        if (maid != null)
        {
            friend.nConfigID = maid.configid;
            friend.nCaptainLv = maid.lv;
            friend.nForm = maid.form;
            friend.nSCCount = maid.SCCount;
        }
        return friend;
    }
    #endregion
}
