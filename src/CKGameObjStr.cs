/*
 * Collects tagged descendants into a serialized list of tag-to-GameObject pairs and answers
 * lookups by tag. DoRefresh fills m_kvpList from the CKGameObjTag components under this object.
 * GetGameObject turns that list into a dictionary on its first call and reads from the dictionary
 * after that.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class StringGameObjectPair
{
	public string m_tag;
	public GameObject m_go;
}

// 这个脚本应该只有在编辑器模式下手动加到unity中
// 加到一个游戏对象上，这个游戏对象要想在其他地方通过程序引用，只能通过挂载这个脚本的GameObject，在它下面的字GameObject
// 进行引用，要引用的子GameObject必须加上CKGameObjTag，此脚本有refresh功能，目前修改后需手动进入此脚本的Edit mode，
// 然后运行编辑器，是子GameObject收集起来
[ExecuteInEditMode]
public class CKGameObjDict : MonoBehaviour
{
	public bool m_refreshNow = false; 																	// 立即刷新子GameObject列表
	/// <summary>
	/// Serialized with the component, so pairs gathered by DoRefresh persist, while m_dict is
	/// rebuilt from them at run time.
	/// </summary>
	public List<StringGameObjectPair> m_kvpList = new List<StringGameObjectPair>();						// 卷散列表的键与值
    private Dictionary<string, GameObject> m_dict = null;												// 散列表

	// 依据游戏对象上CKGameObjTag脚本的tagname查它所对应的游戏对象
	public GameObject GetGameObject(string tagName)
	{
		// Built only once from m_kvpList, so edits to the list after the first lookup are not
		// seen. When two pairs share a tag, the later pair wins.
		if (m_dict == null)
		{
			m_dict = new Dictionary<string, GameObject>();
			foreach (StringGameObjectPair kvp in m_kvpList)
			{
				m_dict[kvp.m_tag] = kvp.m_go;
			}
		}

        GameObject go;
        if (!m_dict.TryGetValue(tagName, out go))
        {
            return null;
        }
        return go;
    }

	// recursive表示是否递归
    // 将游戏对象的子对象全收集起来
    private void DoRefresh(bool recursive)
    {
        if (m_refreshNow)
        {
            m_refreshNow = false;
        }
        m_kvpList.Clear();

        Dictionary<string, GameObject> dict = new Dictionary<string, GameObject>();
        CKGameObjTag[] objTags = GetComponentsInChildren<CKGameObjTag>(true);
        foreach (CKGameObjTag tag in objTags)
        {
            GameObject go = tag.gameObject;
            // An object that carries its own CKGameObjDict is always kept, so nested dictionary
            // roots at any depth are listed here. Other tagged objects are kept only when
            // FindInParents returns this dictionary.
            if (go == gameObject || (go.GetComponent<CKGameObjDict>() == null && NGUITools.FindInParents<CKGameObjDict>(go) != this))
            {
                continue;
            }
            if (dict.ContainsKey(tag.m_tag))
            {
                Debug.LogError("Key duplicated: " + tag.m_tag, go);
            }
            dict[tag.m_tag] = go;

            m_kvpList.Add(new StringGameObjectPair()
            {
                m_tag = tag.m_tag,
                m_go = go,
            });
        }

        if (recursive)
        {
            // This returns nested dictionaries at every depth, so each one is refreshed exactly
            // once, non-recursively.
            CKGameObjDict[] cgds = GetComponentsInChildren<CKGameObjDict>(true);
            foreach (CKGameObjDict cgd in cgds)
            {
                if (cgd != this)
                {
                    cgd.DoRefresh(false);
                }
            }
        }
    }
}
