/*
 * Keeps at most a fixed number of resource paths loaded. When a new path arrives at a full cache,
 * a randomly chosen tracked path is unloaded first. Requesting a path that is already tracked
 * changes nothing. Every request is still forwarded to CKResMgr.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class CKResCacheRandom
{
    private int m_size;
    public List<string> m_resList;

    public CKResCacheRandom(int capacity)
    {
        m_size = capacity < 1 ? 1 : capacity;
        m_resList = new List<string>();
    }

    public void AsyncLoad(string path, Action<CKResMgr.CKRes> onLoaded)
    {
        if(!m_resList.Contains(path))
        {
            // Eviction happens before the add, so the count never exceeds m_size.
            if(m_resList.Count >= m_size)
            {
                // The int overload of Random.Range excludes its maximum, so idx is always a valid
                // index.
                int idx = UnityEngine.Random.Range(0, m_resList.Count);
                string toRemove = m_resList[idx];
                m_resList.RemoveAt(idx);
                CKResMgr.ins.Unload(toRemove);
            }
            m_resList.Add(path);
        }

        CKResMgr.ins.AsyncLoad(path, onLoaded);
    }

    public void Clear()
    {
        while (m_resList.Count > 0)
        {
            string head = m_resList[0];
            m_resList.RemoveAt(0);
            CKResMgr.ins.Unload(head);
        }
    }
}
