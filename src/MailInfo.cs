/*
 * Mail record received over JSON or protobuf, whose attachment is described by nItemType, nItemID
 * and nItemValue. Type 1 resolves to an item configuration and type 2 to a maid configuration,
 * each cached after a successful lookup.
 */
using CodeTitans.JSon;
using ProtoBuf;
using UnityEngine;

[ProtoContract]
[JSonSerializable]
public class MailInfo
{
    #region field
    [JSonMember, ProtoMember(1)]
    public long nMailID;
    [JSonMember, ProtoMember(2)]
    public int nFromType;
    [JSonMember, ProtoMember(3)]
    public int nItemType;
    [JSonMember, ProtoMember(4)]
    public int nItemID;
    [JSonMember, ProtoMember(5)]
    public int nItemValue;
    [JSonMember, ProtoMember(6)]
    public string sFromName;
    [JSonMember, ProtoMember(7)]
    public string sMailTitle;
    [JSonMember, ProtoMember(8)]
    public string sMailText;
    #endregion
    #region private
    ItemConfigure m_itemConf = null;
    MaidConfigure m_maidConf = null;
    #endregion
    #region property
    public ItemConfigure ItemConf
    {
        get
        {
            // Any other type returns null. A failed lookup leaves the cache null, so it is retried
            // on the next access.
            if (nItemType == 1 && m_itemConf == null)
            {
                m_itemConf = StaticConfigure.ins.items.Find(x => x.ItemId == nItemID);
            }
            return m_itemConf;
        }
    }

    public MaidConfigure MaidConf
    {
        get
        {
            if (nItemType == 2 && m_maidConf == null)
            {
                m_maidConf = StaticConfigure.ins.maids.Find(x => x.id == nItemID);
            }
            return m_maidConf;
        }
    }
    #endregion
    #region function
    public MailInfo()
    {

    }
    #endregion
}
