using UnityEngine;

/// <summary>
/// Unity helpers shared by the scripts.
/// </summary>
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

    /// <summary>
    /// Destroys the children past count and adds copies of prefab up to count.
    /// </summary>
    public static void SetChildCount(Transform parent, GameObject prefab, int count)
    {
        for (int i = parent.childCount - 1; i >= count; i--) {
            Object.Destroy(parent.GetChild(i).gameObject);
        }
        for (int i = parent.childCount; i < count; i++) {
            CreatePrefab(prefab, prefab.name, parent);
        }
    }

    /// <summary>
    /// A new GameObject named after type, carrying that behaviour.
    /// </summary>
    public static MonoBehaviour CreateBehaviour(System.Type type)
    {
        return new GameObject(type.Name).AddComponent(type) as MonoBehaviour;
    }

    /// <summary>
    /// x, y, z of each vector in turn.
    /// </summary>
    public static float[] Vector3ToArray(Vector3[] vectors)
    {
        float[] values = new float[vectors.Length * 3];
        for (int i = 0; i < vectors.Length; i++) {
            values[i * 3] = vectors[i].x;
            values[i * 3 + 1] = vectors[i].y;
            values[i * 3 + 2] = vectors[i].z;
        }
        return values;
    }

    /// <summary>
    /// The vectors of Vector3ToArray's layout; a trailing part short of three is dropped, null stays null.
    /// </summary>
    public static Vector3[] ArrayToVector3(float[] values)
    {
        if (values == null) {
            return null;
        }
        Vector3[] vectors = new Vector3[values.Length / 3];
        for (int i = 0; i < vectors.Length; i++) {
            vectors[i] = new Vector3(values[i * 3], values[i * 3 + 1], values[i * 3 + 2]);
        }
        return vectors;
    }
}
