/*
 * Keeps at most a fixed number of resource paths loaded in the order they were first requested.
 * When a new path pushes the count past capacity, the oldest path is unloaded. Requesting a path
 * that is already tracked does not change its place. Every request is still forwarded to CKResMgr.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class CKResCacheFIFO
{
    private int m_size;
    private Queue<string> m_resQueue;

    public CKResCacheFIFO(int capacity)
    {
        // A capacity below 1 is raised to 1.
        m_size = capacity < 1 ? 1 : capacity;
        m_resQueue = new Queue<string>(m_size);
    }

    public void AsyncLoad(string path, Action<CKResMgr.CKRes> onLoaded)
    {
        if(!m_resQueue.Contains(path))
        {
            m_resQueue.Enqueue(path);

            if(m_resQueue.Count > m_size)
            {
                string head = m_resQueue.Dequeue();
                // With capacity 1, loading B after A unloads A and then loads B.
                CKResMgr.ins.Unload(head);
            }
        }

        CKResMgr.ins.AsyncLoad(path, onLoaded);
    }

    public void Clear()
    {
        while(m_resQueue.Count > 0)
        {
            string head = m_resQueue.Dequeue();
            CKResMgr.ins.Unload(head);
        }
    }
}
