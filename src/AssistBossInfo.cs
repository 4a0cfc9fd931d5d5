/*
 * Describes one assist boss entry as sent by the server, readable by both protobuf and the
 * CodeTitans JSON serializer, and wraps the entries in AssistBossInfoList. Two helpers look up the
 * captain's maid configuration and pick its picture by form.
 */
using ProtoBuf;
using System;
using CodeTitans.JSon;

[ProtoContract, CodeTitans.JSon.JSonSerializable]
[System.Serializable]
public class AssistBossInfo
{
	#region  Protobuf Serialization
	[ProtoMember(1), JSonMember]
	public int nPlayerID;

	[ProtoMember(2), JSonMember]
	public int nPlayerLv;

	[ProtoMember(3), JSonMember]
	public int nCaptainID;

	[ProtoMember(4), JSonMember]
	public int nCaptainLv;

	[ProtoMember(5), JSonMember]
	public int nCaptainForm;

	[ProtoMember(6), JSonMember]
	public int nLv;
	
	[ProtoMember(7), JSonMember]
	public int nClone;

	[ProtoMember(8), JSonMember]
	public int nState;

	[ProtoMember(9), JSonMember]
	public int nRebirthTime;

	[ProtoMember(10), JSonMember]
	public int nEndTime;

	[ProtoMember(11), JSonMember]
	public int nBossID;

	[ProtoMember(12), JSonMember]
	public int nCloneID0;

	/// <summary>
	/// Fields 13 to 16 carry SuppressThrowWhenMissing, unlike fields 1 to 12.
	/// </summary>
	[ProtoMember(13), JSonMember(SuppressThrowWhenMissing = true)]
	public int nCloneID1;

	[ProtoMember(14), JSonMember(SuppressThrowWhenMissing = true)]
	public int nCloneID2;

	[ProtoMember(15), JSonMember(SuppressThrowWhenMissing = true)]
	public int nCloneID3;

	#endregion

	#region  Property

	[ProtoMember(16), JSonMember(SuppressThrowWhenMissing = true)]
	public string sPlayerName;

	/// <summary>
	/// Searches StaticConfigure.ins.maids linearly on every get and stores nothing. Returns null
	/// when no maid id equals nCaptainID.
	/// </summary>
	public MaidConfigure CachedMaid
	{
		get
		{
			for (int i = 0; i < StaticConfigure.ins.maids.Length; ++i)
			{
				if (StaticConfigure.ins.maids[i].id == nCaptainID)
				{
					return StaticConfigure.ins.maids[i];
				}
			}
			return null;
		}
	}

	/// <summary>
	/// nCaptainForm 0 gives pic1, 1 gives pic2, and any other value gives pic3. A matching maid is
	/// needed, since the result of CachedMaid is dereferenced directly.
	/// </summary>
	public string MaidIcon
	{
		get{ return (nCaptainForm == 0) ? CachedMaid.pic1 : ((nCaptainForm == 1) ? CachedMaid.pic2 : CachedMaid.pic3); }
	}

	#endregion
}

[ProtoContract, CodeTitans.JSon.JSonSerializable]
public class AssistBossInfoList
{
	#region  Protobuf Serialization

	/// <summary>
	/// Marked SuppressThrowWhenMissing so it may be absent; each reader here checks it for null
	/// first.
	/// </summary>
	[ProtoMember(1), JSonMember(SuppressThrowWhenMissing = true)]
	public AssistBossInfo[] bossInfo;

	#endregion
}
