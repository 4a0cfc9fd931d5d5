/*
 * Holds one battle tower row: a type, a boss value, up to five battle NPC ids, a monster picture
 * name and an ignoreAssist value. Unlike PVEBattleConfigure, it has no level, stage or background
 * columns and derives no values.
 */
using UnityEngine;

using ProtoBuf;
using CodeTitans.JSon;

[ProtoContract]
[JSonSerializable]
public class PVEBattleTowerConfigure {
	[ProtoMember(1), Column("id")]
	[JSonMember]
	public int id;
	[ProtoMember(2), Column("type")]
	[JSonMember]
	public int type;
	[ProtoMember(3), Column("boss")]
	[JSonMember]
	public int boss;
	[ProtoMember(4), Column("battleNPC1")]
	[JSonMember]
	public int battleNPC1;
	[ProtoMember(5), Column("battleNPC2")]
	[JSonMember]
	public int battleNPC2;
	[ProtoMember(6), Column("battleNPC3")]
	[JSonMember]
	public int battleNPC3;
	[ProtoMember(7), Column("battleNPC4")]
	[JSonMember]
	public int battleNPC4;
	[ProtoMember(8), Column("battleNPC5")]
	[JSonMember]
	public int battleNPC5;
	[ProtoMember(9), Column("monsterPic")]
	[JSonMember]
	public string monsterPic;
	[ProtoMember(10), Column("ignoreAssist")]
	[JSonMember]
	public int ignoreAssist;
}
