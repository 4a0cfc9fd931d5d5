/*
 * Keeps at most a fixed number of resource paths loaded, ordered from least to most recently
 * requested. For example, with capacity 2, loading A, B, A, C gives A,B, then B,A, then B,A,C, and
 * B is unloaded. Every request is still forwarded to CKResMgr.
 */
using System;
using System.Collections.Generic;


public class CKResCacheLRU
{
    private int m_size;
    public List<string> m_resList;

    public CKResCacheLRU(int capacity)
    {
        // A capacity below 1 is raised to 1.
        m_size = capacity < 1 ? 1 : capacity;
        m_resList = new List<string>();
    }



    public void AsyncLoad(string path, Action<CKResMgr.CKRes> onLoaded)
    {
        // The linear search makes each request cost time proportional to the cache size.
        int idx = m_resList.IndexOf(path);
        if (idx == -1)
        {
            m_resList.Add(path);

            if (m_resList.Count > m_size)
            {
                string head = m_resList[0];
                m_resList.RemoveAt(0);
                CKResMgr.ins.Unload(head);
            }
        }
        else
        {
            // Moving a hit to the end marks it most recently used, so it is evicted last.
            m_resList.RemoveAt(idx);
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
