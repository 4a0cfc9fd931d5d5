/*
 * Holds up to four boss-and-attack-bonus pairs for one id and exposes them as a compact array.
 * BossAtkRatio is a plain pair of a boss id and a ratio. The bossAtkRatio property builds the
 * array on first read from the pairs whose boss id is positive, then returns that same array on
 * later reads.
 */
using UnityEngine;
using System.Collections.Generic;

using ProtoBuf;
using CodeTitans.JSon;

public class BossAtkRatio {
	public int bossID;
	public int ratio;
}

[ProtoContract]
[JSonSerializable]
public class MaidBossAtkRatioConfigure {
	[ProtoMember(1), Column("id")]
	[JSonMember]
	public int id;
	[ProtoMember(2), Column("atkBonusBOSS1ID")]
	[JSonMember]
	public int atkBonusBOSS1ID;
	[ProtoMember(3), Column("atkBonusValue1")]
	[JSonMember]
	public int atkBonusValue1;
	[ProtoMember(4), Column("atkBonusBOSS2ID")]
	[JSonMember]
	public int atkBonusBOSS2ID;
	[ProtoMember(5), Column("atkBonusValue2")]
	[JSonMember]
	public int atkBonusValue2;
	[ProtoMember(6), Column("atkBonusBOSS3ID")]
	[JSonMember]
	public int atkBonusBOSS3ID;
	[ProtoMember(7), Column("atkBonusValue3")]
	[JSonMember]
	public int atkBonusValue3;
	[ProtoMember(8), Column("atkBonusBOSS4ID")]
	[JSonMember]
	public int atkBonusBOSS4ID;
	[ProtoMember(9), Column("atkBonusValue4")]
	[JSonMember]
	public int atkBonusValue4;

	/// <summary>
	/// Cached result; edits to the slot fields after it is set are not reflected.
	/// </summary>
	BossAtkRatio[] m_bossAtkRatio;
	public BossAtkRatio[] bossAtkRatio {
		get {
			// Slots are tested in order 1 to 4, so the array keeps slot order with the gaps
			// removed. For example, BOSS1ID 0 and BOSS2ID 7 with value 150 give one element with
			// bossID 7 and ratio 150. If no ID is positive, the result is an empty array, not
			// null.
			if( m_bossAtkRatio == null ) {
				List<BossAtkRatio> lRatios = new List<BossAtkRatio>();
				if( atkBonusBOSS1ID > 0 ) {
					BossAtkRatio ratio = new BossAtkRatio();
					ratio.bossID = atkBonusBOSS1ID;
					ratio.ratio = atkBonusValue1;
					lRatios.Add( ratio );
				}
				if( atkBonusBOSS2ID > 0 ) {
					BossAtkRatio ratio = new BossAtkRatio();
					ratio.bossID = atkBonusBOSS2ID;
					ratio.ratio = atkBonusValue2;
					lRatios.Add( ratio );
				}
				if( atkBonusBOSS3ID > 0 ) {
					BossAtkRatio ratio = new BossAtkRatio();
					ratio.bossID = atkBonusBOSS3ID;
					ratio.ratio = atkBonusValue3;
					lRatios.Add( ratio );
				}
				if( atkBonusBOSS4ID > 0 ) {
					BossAtkRatio ratio = new BossAtkRatio();
					ratio.bossID = atkBonusBOSS4ID;
					ratio.ratio = atkBonusValue4;
					lRatios.Add( ratio );
				}
				m_bossAtkRatio = lRatios.ToArray();
			}
			return m_bossAtkRatio;
		}
	}
}
