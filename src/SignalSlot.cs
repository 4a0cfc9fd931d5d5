/*
 * Routes each E_SignalType to registered Action<object> handlers. Register adds a handler to its
 * signal's slot or updates its one-shot flag, and Unregister removes it. Fire passes one object to
 * each handler in registration order and drops one-shot handlers after they run. For a signal with
 * no slot, such as NULL, all three calls return without doing anything.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// SignalSlot
/// </summary>
public class SignalSlot : Singleton<SignalSlot>
{
    #region handler type
    /// <summary>
    /// object param handler
    /// </summary>
    private class ObjEvtHandler
    {
        public Action<object> m_objectHandler;
        /// <summary>
        /// When true, the handler is removed from its slot right after its first call.
        /// </summary>
        public bool m_isOneShot;
    }

    private class Slot
    {
        /// <summary>
        /// Kept in registration order; registering a handler again updates its entry in place
        /// instead of moving it.
        /// </summary>
        public List<ObjEvtHandler> m_objectHandlerList = new List<ObjEvtHandler>();

        public void Fire(object obj)
        {
            // Loops over a copy, as a handler may unregister itself or another one while the slot
            // fires; a handler unregistered before its turn is not called.
            foreach (ObjEvtHandler evth in m_objectHandlerList.ToArray())
            {
                if (!m_objectHandlerList.Contains(evth))
                    continue;

                if (evth != null && evth.m_objectHandler != null)
                {
                    // If this call throws, the loop stops, so later handlers are skipped and a
                    // one-shot handler stays registered.
                    evth.m_objectHandler(obj);

                    if (evth.m_isOneShot)
                    {
                        m_objectHandlerList.Remove(evth);
                    }
                }
                else
                {
                    // An entry with no delegate is removed without being called.
                    m_objectHandlerList.Remove(evth);
                }
            }
        }
    }
    #endregion

    private Dictionary<E_SignalType, Slot> m_handlerDict = new Dictionary<E_SignalType, Slot>();
    
    public SignalSlot()
    {
        // Slots are created only for values 0 to SIZE - 1, one per signal.
        int size = (int)E_SignalType.SIZE;
        
        for(int i = 0; i < size; ++i)
        {
            m_handlerDict.Add((E_SignalType)i, new Slot());
        }
    }

    /// <summary>
    /// 注册事件
    /// </summary>
    public void Register(E_SignalType type, Action<object> objectHandler, bool isOneShot)
    {
        //查找事件
        Slot slot;
        if (!m_handlerDict.TryGetValue(type, out slot))
            return;
        
        // Delegate == matches the same method on the same target, so a handler registered twice
        // keeps a single entry.
        ObjEvtHandler oeh = slot.m_objectHandlerList.Find(x => {
            return x.m_objectHandler == objectHandler;
        });
        
        if (oeh != null)
        {
            oeh.m_isOneShot = isOneShot;
        }
        else
        {
            oeh = new ObjEvtHandler();
            
            oeh.m_objectHandler = objectHandler;
            oeh.m_isOneShot = isOneShot;
            
            slot.m_objectHandlerList.Add(oeh);
        }
    }
    
    public void Unregister(E_SignalType type, Action<object> objectHandler)
    {
        Slot slot;
        if (!m_handlerDict.TryGetValue(type, out slot))
            return;

        //查找对应的handler并删除
        ObjEvtHandler oeh = slot.m_objectHandlerList.Find(x => {
            return x.m_objectHandler == objectHandler;
        });

        if (oeh != null)
        {
            slot.m_objectHandlerList.Remove(oeh);
        }
    }
    
    public void Fire(E_SignalType type, object obj)
    {
        Slot slot;
        if (!m_handlerDict.TryGetValue(type, out slot))
            return;
        
        slot.Fire(obj);
    }

    /// <summary>
    /// Puts each signal on its own line, followed by a (method name, one-shot flag) pair for each
    /// handler, e.g. OnMail:(HandleMail,False).
    /// </summary>
    public override string ToString ()
    {
        string str = string.Empty;
        foreach(KeyValuePair<E_SignalType, Slot> slotPair in m_handlerDict)
        {
            str += "\n" + slotPair.Key.ToString() + ":";
            
            foreach(ObjEvtHandler evtHandler in slotPair.Value.m_objectHandlerList)
            {
                if(evtHandler == null)
                {
                    str += "(null)";
                    continue;
                }

                if(evtHandler.m_objectHandler == null)
                {
                    str += "(null," + evtHandler.m_isOneShot + ")";
                    continue;
                }
                else
                {
                    str += "(" + evtHandler.m_objectHandler.Method.Name + "," + evtHandler.m_isOneShot + ")";
                }
            }
        }

        return str;
    }
}
