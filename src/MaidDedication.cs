/*
 * Holds one row, keyed by a string id, with a minimum and a maximum soul crystal amount and a
 * money cost.
 */
using UnityEngine;

using ProtoBuf;
using CodeTitans.JSon;

[ProtoContract]
[JSonSerializable]
public class MaidDedication {
	[ProtoMember(1), Column("id")]
	[JSonMember]
	public string id;
	[ProtoMember(2), Column("minSoulCrystal")]
	[JSonMember]
	public int minSoulCrystal;
	[ProtoMember(3), Column("maxSoulCrystal")]
	[JSonMember]
	public int maxSoulCrystal;
	[ProtoMember(4), Column("costmoney")]
	[JSonMember]
	public int costmoney;
}
