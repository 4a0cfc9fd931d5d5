/*
 * Holds a combination of up to eight maid ids that can be read from or written to JSON, protobuf
 * and named columns, and resolves those ids into MaidConfigure entries from
 * StaticConfigure.ins.maids. The MaidConfs getter builds the resolved array on first access, in
 * slot order from maid1 to maid8, and then caches it.
 */
using System.Collections.Generic;

[CodeTitans.JSon.JSonSerializable]
[ProtoBuf.ProtoContract]
public class ComboMaidConfigure
{
    [CodeTitans.JSon.JSonMember]
    [ProtoBuf.ProtoMember(1)]
    [ColumnAttribute("id")]
    public int id;

    [CodeTitans.JSon.JSonMember]
    [ProtoBuf.ProtoMember(2)]
    [ColumnAttribute("maid1")]
    public int maid1;

    [ColumnAttribute("maid2")]
    [CodeTitans.JSon.JSonMember]
    [ProtoBuf.ProtoMember(3)]
    public int maid2;

    [CodeTitans.JSon.JSonMember]
    [ProtoBuf.ProtoMember(4)]
    [ColumnAttribute("maid3")]
    public int maid3;

    [CodeTitans.JSon.JSonMember]
    [ColumnAttribute("maid4")]
    [ProtoBuf.ProtoMember(5)]
    public int maid4;

    [ProtoBuf.ProtoMember(6)]
    [ColumnAttribute("maid5")]
    [CodeTitans.JSon.JSonMember]
    public int maid5;

    [CodeTitans.JSon.JSonMember]
    [ProtoBuf.ProtoMember(7)]
    [ColumnAttribute("maid6")]
    public int maid6;

    [ColumnAttribute("maid7")]
    [CodeTitans.JSon.JSonMember]
    [ProtoBuf.ProtoMember(8)]
    public int maid7;

    [ProtoBuf.ProtoMember(9)]
    [ColumnAttribute("maid8")]
    [CodeTitans.JSon.JSonMember]
    public int maid8;

    /// <summary>
    /// Null until MaidConfs is first read; after that, later changes to maid1–maid8 or to the
    /// shared maids list are not reflected.
    /// </summary>
    MaidConfigure[] m_maidConfs;
    static void AddMaidConf(ref List<MaidConfigure> maidConfs, int maidID)
    {
        // A zero or negative id marks an empty slot and is skipped without a lookup.
        if(maidID <= 0) return;

        // List.Find returns the first entry with a matching id; an id with no match is skipped
        // silently.
        MaidConfigure maidConf = StaticConfigure.ins.maids.Find(x => x.id == maidID);
        if(maidConf != null)
        {
            maidConfs.Add(maidConf);
        }
    }

    public MaidConfigure[] MaidConfs
    {
        get
        {
            if(m_maidConfs == null)
            {
                List<MaidConfigure> maidConfs = new List<MaidConfigure>();
                AddMaidConf(ref maidConfs, maid1);
                AddMaidConf(ref maidConfs, maid2);
                AddMaidConf(ref maidConfs, maid3);
                AddMaidConf(ref maidConfs, maid4);
                AddMaidConf(ref maidConfs, maid5);
                AddMaidConf(ref maidConfs, maid6);
                AddMaidConf(ref maidConfs, maid7);
                AddMaidConf(ref maidConfs, maid8);
                // Example: maid1=3, maid2=0, and maid3=9 with no entry for 9 gives a one-element
                // array holding the id-3 entry. If nothing resolves, a zero-length array is
                // cached.
                m_maidConfs = maidConfs.ToArray();
            }
            return m_maidConfs;
        }
    }

}
