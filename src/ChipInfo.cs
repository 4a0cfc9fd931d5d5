/*
 * Serializable chip count by config id; its PVPMaidConfigure is resolved lazily to check the
 * unlock level.
 */
using UnityEngine;

using ProtoBuf;
using CodeTitans.JSon;

[JSonSerializable]
[ProtoContract]
public class ChipInfo
{
    [JSonMember]
    [ProtoMember(1)]
    public int configid;
    [ProtoMember(2)]
    [JSonMember]
    public int amount;

    private PVPMaidConfigure m_cachedConf;
    public PVPMaidConfigure CachedConf
    {
        get
        {
            if (m_cachedConf == null)
                m_cachedConf = StaticConfigure.ins.pvpMaidConf.Find(x => x.id == configid);
            return m_cachedConf;
        }
    }

    public bool IsLocked(int playerLevel)
    {
        // Locked while playerLevel is below unlockLv; a level equal to it unlocks.
        return playerLevel < this.CachedConf.unlockLv;
    }
}
