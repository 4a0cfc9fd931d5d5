/*
 * Holds one PVE battle row with up to five battle NPC ids, and derives the background resource
 * name and the music track from the bg and boss columns.
 */
using UnityEngine;

using ProtoBuf;
using CodeTitans.JSon;

[ProtoContract]
[JSonSerializable]
public class PVEBattleConfigure {
	[ProtoMember(1), Column("id")]
	[JSonMember]
	public int id;
	[ProtoMember(2), Column("type")]
	[JSonMember]
	public int type;
	[ProtoMember(3), Column("levelId")]
	[JSonMember]
	public int levelId;
	[ProtoMember(4), Column("boss")]
	[JSonMember]
	public int boss;
	[ProtoMember(5), Column("stageId")]
	[JSonMember]
	public int stageId;
	[ProtoMember(6), Column("battleNPC1")]
	[JSonMember]
	public int battleNPC1;
	[ProtoMember(7), Column("battleNPC2")]
	[JSonMember]
	public int battleNPC2;
	[ProtoMember(8), Column("battleNPC3")]
	[JSonMember]
	public int battleNPC3;
	[ProtoMember(9), Column("battleNPC4")]
	[JSonMember]
	public int battleNPC4;
	[ProtoMember(10), Column("battleNPC5")]
	[JSonMember]
	public int battleNPC5;
	[ProtoMember(11), Column("bg")]
	[JSonMember]
	public int bg;

	public string BGPath {
		get {
			// A bg of 0 falls back to "bg_1"; any other value is appended as it is, so bg 3 gives
			// "bg_3".
			return bg==0? "bg_1" : "bg_" + bg;
		}
	}

	public string BGM {
		get {
			// Any nonzero boss value, negative included, selects the boss track.
			return boss==0? "BGM_Battle" : "BGM_Boss";
		}
	}
}
