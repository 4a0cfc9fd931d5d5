/*
 * Holds prefab entries and their dependency paths in a form both protobuf (the list fields) and
 * JSON (array properties that copy to and from the lists) can read. CKResMgr.LocalPrefabLib
 * decodes PrefabLib from protobuf.
 */
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using CodeTitans.JSon;
[JSonSerializable()]
[ProtoContract]
public class PrefabResInfo
{
    [ProtoMember(1)]
    [JSonMember()]
    public string m_resPath = null;
    [ProtoMember(2)]
    public List<string> m_dependencies = new List<string>();

    /// <summary>
    /// JSON sees an array; reading returns a new copy, and writing replaces the list's contents.
    /// </summary>
    [JSonMember()]
    public string[] m_dependencies_js
    {
        get { return m_dependencies.ToArray(); }
        set
        {
            m_dependencies.Clear();
            m_dependencies.AddRange(value);
        }
    }
}

[JSonSerializable()]
[ProtoContract]
public class PrefabLib
{
    [ProtoMember(1)]
    public List<PrefabResInfo> m_resInfos = new List<PrefabResInfo>();

    /// <summary>
    /// JSON view of the list above, with the same copy-in and copy-out behavior.
    /// </summary>
    [JSonMember()]
    public PrefabResInfo[] m_resInfos_js
    {
        get { return m_resInfos.ToArray(); }
        set
        {
            m_resInfos.Clear();
            m_resInfos.AddRange(value);
        }
    }
}
