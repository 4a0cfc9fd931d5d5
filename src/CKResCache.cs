/*
 * Routes every texture and prefab load for the UI through a set of fixed-size LRU caches, chosen
 * by asset category. Each loader puts a folder name in front of the asset name and passes the path
 * to one cache. Several categories share one cache, so they compete for its slots. Loading a new
 * path into a full cache unloads that cache's least recently requested path before the load is
 * forwarded.
 */
using System;
using UnityEngine;

public class CKResCache : Singleton<CKResCache>
{
    /// <summary>
    /// Capacities count distinct paths each cache keeps loaded before it starts evicting.
    /// </summary>
    CKResCacheLRU m_maid256 = new CKResCacheLRU(10);
    CKResCacheLRU m_maid1024 = new CKResCacheLRU(2);
    /// <summary>
    /// Shared by the Maid128, Combo72, Item96, Chip128, activity, order and tower loaders, so heavy
    /// use of one category can evict the others.
    /// </summary>
    CKResCacheLRU m_common128 = new CKResCacheLRU(128);     //common
    /// <summary>
    /// Shared by the Maid512, Maid512Whole and NPC512 loaders.
    /// </summary>
    CKResCacheLRU m_common512 = new CKResCacheLRU(26);      //common
    CKResCacheLRU m_bgTexture = new CKResCacheLRU(8);       //background
    CKResCacheLRU m_dynUI = new CKResCacheLRU(4);
    CKResCacheLRU m_dynMenu = new CKResCacheLRU(4);

    /// <summary>
    /// Unloads every path each cache still tracks and leaves all of them empty.
    /// </summary>
    public void ClearAll()
    {
        m_maid256.Clear();
        m_maid1024.Clear();
        m_common128.Clear();
        m_common512.Clear();
        m_bgTexture.Clear();
        m_dynUI.Clear();
        m_dynMenu.Clear();
    }
    
    #region maid
    public void LoadMaid512(string textureName, Action<CKResMgr.CKRes> onLoaded)
    {
        m_common512.AsyncLoad("Maid512/" + textureName, onLoaded);
    }
    
    public void LoadMaid256(string textureName, Action<CKResMgr.CKRes> onLoaded)
    {
        m_maid256.AsyncLoad("Maid256/" + textureName, onLoaded);
    }

    public void LoadMaid128(string textureName, Action<CKResMgr.CKRes> onLoaded)
    {
        m_common128.AsyncLoad("Maid128/" + textureName, onLoaded);
    }

    public void LoadMaid512Whole(string textureName, Action<CKResMgr.CKRes> onLoaded)
    {
        // The different folder prefix keeps "Maid512Whole/x" a separate cache entry from
        // "Maid512/x".
        m_common512.AsyncLoad("Maid512Whole/" + textureName, onLoaded);
    }

    public void LoadMaid1024(string textureName, Action<CKResMgr.CKRes> onLoaded)
    {
        m_maid1024.AsyncLoad("Maid1024/" + textureName, onLoaded);
    }
    #endregion

    #region NPC
    public void LoadNPC512(string textureName, Action<CKResMgr.CKRes> onLoaded)
    {
        m_common512.AsyncLoad("NPC512/" + textureName, onLoaded);
    }
    #endregion

    #region combo
    /// <summary>
    /// 72像素的普通连击
    /// </summary>
    public void LoadCombo72(string textureName, Action<CKResMgr.CKRes> onLoaded)
    {
        m_common128.AsyncLoad("Combo72/" + textureName, onLoaded);
    }
    #endregion
    
    #region item
    /// <remarks>道具有可能尺寸为128，所以这里使用128的缓存</remarks>
    public void LoadItem96(string textureName, Action<CKResMgr.CKRes> onLoaded)
    {
        m_common128.AsyncLoad("Item96/" + textureName, onLoaded);
    }
    #endregion

    #region chip
    public void LoadChip128(string textureName, Action<CKResMgr.CKRes> onLoaded)
    {
        m_common128.AsyncLoad("Chip128/" + textureName, onLoaded);
    }
    #endregion
    
    #region background
    public void LoadBGTexture(string textureName, Action<CKResMgr.CKRes> onLoaded)
    {
        m_bgTexture.AsyncLoad("Background/" + textureName, onLoaded);
    }
    #endregion

    #region dynamic ui prefab
    public void LoadDynUI(string prefabName, Action<CKResMgr.CKRes> onLoaded)
    {
        // Prefab paths are cached the same way as textures, with only four kept loaded.
        m_dynUI.AsyncLoad("Prefabs/" + prefabName, onLoaded);
    }
    #endregion

    #region dynamic ui prefab
    public void LoadDynMenu(string prefabName, Action<CKResMgr.CKRes> onLoaded)
    {
        m_dynMenu.AsyncLoad("MenuPrefabs/" + prefabName, onLoaded);
    }
    #endregion

    #region activity
    /// <remarks>两个活动图片，这里使用128的缓存</remarks>
    public void LoadActivtiyBanner(string textureName, Action<CKResMgr.CKRes> onLoaded)
    {
        m_common128.AsyncLoad("ActivityBanner/" + textureName, onLoaded);
    }

    public void LoadOrder128(string textureName, Action<CKResMgr.CKRes> onLoaded)
    {
        m_common128.AsyncLoad("Order128/" + textureName, onLoaded);
    }
    #endregion
    
    #region Tower
    public void LoadTowerBanner(string textureName, Action<CKResMgr.CKRes> onLoaded)
    {
        m_common128.AsyncLoad("TowerBanner/" + textureName, onLoaded);
    }

    public void LoadTowerMonster(string textureName, Action<CKResMgr.CKRes> onLoaded)
    {
        m_common128.AsyncLoad("TowerMonster/" + textureName, onLoaded);
    }

    public void LoadTowerBox(string textureName, Action<CKResMgr.CKRes> onLoaded)
    {
        m_common128.AsyncLoad("TowerBox128/" + textureName, onLoaded);
    }
    #endregion
}
