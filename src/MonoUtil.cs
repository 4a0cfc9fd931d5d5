using UnityEngine;

//*************************************************************************
/// <summary>
/// Unity helpers shared by the scripts.
/// </summary>
//*************************************************************************
public static class MonoUtil
{
    /// <summary>
    /// Instantiates prefab under parent at localPos, named name, unrotated and unscaled.
    /// </summary>
    public static Transform CreatePrefab(GameObject prefab, string name, Transform parent, Vector3 localPos)
    {
        Transform trans = (Object.Instantiate(prefab) as GameObject).transform;
        trans.gameObject.name = name;
        trans.parent = parent;
        trans.localPosition = localPos;
        trans.localRotation = Quaternion.identity;
        trans.localScale = Vector3.one;
        return trans;
    }

    public static Transform CreatePrefab(GameObject prefab, string name, Transform parent)
    {
        return CreatePrefab(prefab, name, parent, Vector3.zero);
    }
}
