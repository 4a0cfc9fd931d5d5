/*
 * Serializable item stack whose ItemConfigure is looked up by configid on first read and then
 * cached.
 */
using UnityEngine;

using ProtoBuf;
using CodeTitans.JSon;

[ProtoContract]
[JSonSerializable]
public class ItemInfo
{
    [ProtoMember(1)]
    [JSonMember]
    public int configid;
    [ProtoMember(2)]
    [JSonMember]
    public int amount;

    private ItemConfigure m_cachedConf;
    public ItemConfigure CachedConf
    {
        get
        {
            if (m_cachedConf == null)
                m_cachedConf = StaticConfigure.ins.items.Find(x => x.ItemId == this.configid);
            return m_cachedConf;
        }
        // Setting the cache skips the lookup; setting null makes the next read search again.
        set
        {
            m_cachedConf = value;
        }
    }
}
