/*
 * Caches the latest batch of PVP opponents, keyed either by a chip id (old PVP) or by an entity
 * type. Each SetPVPInfo overload replaces the list, stamps the fetch time and clears the
 * battle-started flag. The matching IsValid overload then reports whether the cache can be reused:
 * same key, a nonempty list, no battle started and an age under the configured validity time.
 * GetRandomPVPEntity picks an opponent and skips the last one chosen when there is more than one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeTitans.JSon;

public class PVPInfo
{
    #region field
    public long m_lastUsedPVPID;
    #endregion
    #region property
    public bool m_isBattleStarted = false;
    public int m_chipID;
    public E_PVPEntityType m_entityType;
    public List<PVPEntity> m_pvpEntityList = new List<PVPEntity>();
    public DateTime m_getPVPDate = ServerTime.CPP_TIME_0;
    
    #endregion
    #region private
    /// <summary>
    /// Shared by all instances and created on first use.
    /// </summary>
    static System.Random s_rand;
    #endregion
    #region function
    public PVPInfo()
    {

    }

    public void SetPVPInfo(int chipID, PVPEntity[] pvpEntities)
    {
        m_chipID = chipID;
        m_isBattleStarted = false;
        m_getPVPDate = ServerTime.Now;
        m_pvpEntityList.Clear();
        m_pvpEntityList.AddRange(pvpEntities);
        m_entityType = E_PVPEntityType.OldPVP;
    }

    public void SetPVPInfo(E_PVPEntityType entityType, PVPEntity[] pvpEntities)
    {
        // Non-old types are not keyed by chip, so the chip id is zeroed.
        m_chipID = 0;
        m_isBattleStarted = false;
        m_getPVPDate = ServerTime.Now;
        m_pvpEntityList.Clear();
        m_pvpEntityList.AddRange(pvpEntities);
        m_entityType = entityType;
    }

    public bool IsValid(int chipID)
    {
        // Only an OldPVP batch fetched for the same chip can be reused.
        return chipID == m_chipID 
            && m_entityType == E_PVPEntityType.OldPVP 
            && m_pvpEntityList.Count > 0 
            && !m_isBattleStarted
            && (ServerTime.Now - m_getPVPDate).TotalSeconds < StaticConfigure.ins.playerAttr.pvpEntityValidTime;
    }

    public bool IsValid(E_PVPEntityType entityType)
    {
        return m_entityType==entityType 
            && m_pvpEntityList.Count > 0 
            && !m_isBattleStarted
            && (ServerTime.Now - m_getPVPDate).TotalSeconds < StaticConfigure.ins.playerAttr.pvpEntityValidTime;
    }

    public PVPEntity GetRandomPVPEntity()
    {
        if (m_pvpEntityList.Count < 1)
        {
            return null;
        }
        else if (m_pvpEntityList.Count == 1)
        {
            m_lastUsedPVPID = m_pvpEntityList[0].nDBID;
            return m_pvpEntityList[0];
        }
        else
        {
            // The previous pick is left out; after returning B from A, B and C, the choice is
            // between A and C.
            List<PVPEntity> candidates = m_pvpEntityList.FindAll(x => x.nDBID != m_lastUsedPVPID);
            if (s_rand == null)
            {
                // Seeded from the current millisecond, so the seed is in 0–999.
                s_rand = new System.Random(System.DateTime.Now.Millisecond);
            }
            PVPEntity pvpEntity = candidates[s_rand.Next(candidates.Count)];
            m_lastUsedPVPID = pvpEntity.nDBID;
            return pvpEntity;
        }
    }

    #endregion
}
