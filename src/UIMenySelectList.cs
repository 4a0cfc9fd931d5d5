/*
 * On release, copies this item's id, array index and level flag into the world map menu, and into
 * LoadMap too only when Level is true.
 */
using UnityEngine;

public class UIMenySelectList : MonoBehaviour
{
    public bool Level = true;
    /// <summary>
    /// Both indices default to -1 and are passed on unchanged if never set.
    /// </summary>
    public int IndexID = -1;
    public int LevelArrayIndexID = -1;
    void OnPress(bool isPressed)
    {
        if (!isPressed)
        {
           
            Singleton<MenuWorldMap>.ins.m_menuWorldMap.SelectId = IndexID;
            Singleton<MenuWorldMap>.ins.m_menuWorldMap.SelectArrayIdIndex =LevelArrayIndexID;
            Singleton<MenuWorldMap>.ins.m_menuWorldMap.SelectLevel = Level;

            if (Level)
            {
                
                MonoSingleton<LoadMap>.ins.SelectArrayIdIndex = LevelArrayIndexID;
                MonoSingleton<LoadMap>.ins.SelectId = IndexID;
                MonoSingleton<LoadMap>.ins.SelectLevel = Level;
            }
        }
    }
  
    
}
