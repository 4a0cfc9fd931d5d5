/*
 * Marks a GameObject with the tag name under which CKGameObjDict lists it.
 */
using UnityEngine;

// 在有些GameObject上挂载此脚本，形成CKGameObjDict可收集的子GameObject
public class CKGameObjTag : MonoBehaviour
{
    public string m_tag;
}
