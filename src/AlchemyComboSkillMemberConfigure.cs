/*
 * Maps one combo-skill row, keyed by id, to up to four maid ids and turns them into maid
 * configuration objects on demand. MaidConfs builds its array from maid1 to maid4 in that order.
 * It skips ids that are zero or negative or have no match in StaticConfigure.ins.maids, then
 * caches the array.
 */
using System.Collections.Generic;
using ProtoBuf;
using CodeTitans.JSon;
[ProtoContract]
[JSonSerializable]
public class AlchemyComboSkillMemberConfigure {
    [ProtoMember(1)]
    [Column("id")]
    [JSonMember]
    public int id ;
    [ProtoMember(2)]
    [Column("maid1")]
    [JSonMember]
    public int maid1 ;
    [Column("maid2")]
    [JSonMember]
    [ProtoMember(3)]
    public int maid2 ;
    [ProtoMember(4)]
    [Column("maid3")]
    [JSonMember]
    public int maid3 ;
    [ProtoMember(5)]
    [JSonMember]
    [Column("maid4")]
    public int maid4 ;
    public AlchemyComboSkillMemberConfigure(){
    }
private static void AddMaidConf(ref List<MaidConfigure> maidConfs, int maidID)
	{
		// Ids of zero or below count as empty slots. A row with maid2=0 therefore gives at most
		// three entries, and the array can be shorter than four.
		if(maidID <= 0)
			return;
		MaidConfigure maidConf = StaticConfigureExtension.Find<MaidConfigure>(StaticConfigure.ins.maids
			,delegate(MaidConfigure x) {
				return x.id == maidID;
			});
		if(maidConf != null)
			maidConfs.Add(maidConf);
	}
	
	private MaidConfigure[] m_maidConfs;
	public MaidConfigure[] MaidConfs 
	{
		get {
			// The cache is filled on the first read, so later changes to maid1..maid4 do not show
			// up. An all-empty row caches an empty array rather than null, so it is not rebuilt.
			if(m_maidConfs == null)
			{
				List<MaidConfigure> maidConfs = new List<MaidConfigure>();	
				AddMaidConf(ref maidConfs, maid1);
				AddMaidConf(ref maidConfs, maid2);
				AddMaidConf(ref maidConfs, maid3);
				AddMaidConf(ref maidConfs, maid4);
				m_maidConfs = maidConfs.ToArray();
			}
			
			return m_maidConfs;
		}
	}
}
