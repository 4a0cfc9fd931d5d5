/*
 * Unserialized record of an NPC encounter. SetValue fills all four fields at once. IsValid needs a
 * nonzero npc id and a positive m_times, and that id is looked up in the battle NPC table or the
 * PVP temple table.
 */
using UnityEngine;

public class GuardInfo
{
    //NPCConfigure
    public int m_npcID;
    public int m_succeedTimes;
    public int m_failTimes;
    public int m_times;

    public bool IsValid
    {
        get
        {
            return m_npcID != 0 && m_times > 0;
        }
    }

    public NPCConfigure NPCConf
    {
        get
        {
            return StaticConfigure.ins.battlenpcs.Find(x => x.id == m_npcID);
        }
    }

    public PVPTempleConfigure PVPTempleConf
    {
        get
        {
            return StaticConfigure.ins.pvpTemples.Find(x => x.id == m_npcID);
        }
    }

    public void SetValue(int npcID,int succeedTimes, int failTimes, int times)
    {
        m_npcID = npcID;
        m_succeedTimes = succeedTimes;
        m_failTimes = failTimes;
        m_times = times;
    }
}
