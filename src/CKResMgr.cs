/*
 * Tracks each requested resource path in a shared per-path CKRes record and moves that record
 * through a state machine. A request tries the Resources folder first, then a bundle file cached
 * under the persistent data path, and then a download from one of the configured bundle servers.
 * AsyncLoad picks the route from the record's state, queues the caller's callback on the record
 * and starts a coroutine (LoadLocalBundle or LoadServerBundle), which fills the record, sets its
 * final state and fires every queued callback together. Unload releases a loaded object, or marks
 * an in-flight load so the coroutine releases it right after firing callbacks. The BundleInfo read
 * in OnAwake decides whether a cached file must be fetched again and whether a path is worth
 * requesting from the server at all.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Content(cloud) resource manager, asset bundle download and load/unload bundles, manage loaded bundles.
/// </summary>
public class CKResMgr : MonoSingleton<CKResMgr>
{
    public const int CONNECT_RETRY_TIMES = 1;

    /// <summary>
    /// A failed download below this count sets Error and increments m_retry, so the next AsyncLoad
    /// downloads again; at the count it sets Dead. Trace from m_retry 0: failures one to four leave
    /// it at 1, 2, 3 and 4, and the fifth failure finds 4 &gt;= 4 and makes the path Dead.
    /// </summary>
    public const int MAX_RETRY_TIMES = 4;

    /// <summary>
    /// Read from the local cache root in OnAwake to build m_bundleInfo.
    /// </summary>
    public const string BUNDLEDATA_FILENAME = "BundleInfo.bytes";

    public const string BUNDLEVERSION_FILENAME = "BundleVersion.txt";

    public const string CONFIGUREDATA_FILENAME = "Configure.bytes";

    public const string CONFIGUREVERSION_FILENAME = "ConfigureVersion.txt";

    /// <summary>
    /// The dictionary of loaded resource.
    /// </summary>
    private Dictionary<string, CKRes> m_resDict = new Dictionary<string, CKRes>();

    /// <summary>
    /// Looked up by folder path in AsyncLoad; on a miss a fresh CKResAttr is built from the current
    /// server and local roots.
    /// </summary>
    private Dictionary<string, CKResAttr> m_resAttrDict = new Dictionary<string, CKResAttr>();

    /// <summary>
    /// Null when the cached BundleInfo could not be read; then AsyncLoad uses any cached file as it
    /// is, and LoadServerBundle requests every path instead of marking unlisted ones Dead.
    /// </summary>
    private BundleInfo m_bundleInfo = null;

    /// <summary>
    /// Filled on first access of LocalPrefabLib.
    /// </summary>
    private PrefabLib m_localPrefabLib = null;

    /// <summary>
    /// -1 means no server has been picked yet. The index is static, so every CKResMgr reference
    /// shares one server choice until ChangeBundleServer replaces it.
    /// </summary>
    private static int BUNDLE_SERVER_INDEX = -1;
    /// <summary>
    /// The first read picks a random server; Random.Range with int arguments excludes the upper
    /// bound, so the index is always valid. The result is that server root plus the platform
    /// folder, for example root + "Android/".
    /// </summary>
    public static string BUNDLE_SERVER_PATH_ROOT
    {
        get
        {
            if (BUNDLE_SERVER_INDEX == -1)
            {
                BUNDLE_SERVER_INDEX = UnityEngine.Random.Range(0, GameDefine.ins.BUNDLE_SERVER_PATH_ROOT_LIST.Length);
            }
            return GameDefine.ins.BUNDLE_SERVER_PATH_ROOT_LIST[BUNDLE_SERVER_INDEX] + PLATFORM_PATH;
        }
    }

    /// <summary>
    /// Mirrors the server layout under persistentDataPath/CKBundles/&lt;platform&gt;/, so the same
    /// relative path plus extension names both the download URL and the cached file.
    /// </summary>
    public static string BUNDLE_LOCAL_PATH_ROOT
    {
        get
        {
            return Application.persistentDataPath + "/CKBundles/" + PLATFORM_PATH;
        }
    }

    private static string PLATFORM_PATH
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    return "iOS/";
                // Any platform other than iPhone falls through to the Android folder, because
                // default shares the Android case.
                default:
                case RuntimePlatform.Android:
                    return "Android/";
            }
        }
    }

    /// <summary>
    /// With fewer than two servers there is nothing to switch to. CKResAttr objects already given
    /// to running coroutines keep the server root they captured.
    /// </summary>
    public static void ChangeBundleServer()
    {
        if (GameDefine.ins.BUNDLE_SERVER_PATH_ROOT_LIST.Length < 2)
        {
            return;
        }
        // Draws from Length - 1 slots and skips over the current index, so the new server always
        // differs from the current one. With 3 servers and current index 1: target 0 stays 0, and
        // target 1 becomes 2.
        int target = UnityEngine.Random.Range(0, GameDefine.ins.BUNDLE_SERVER_PATH_ROOT_LIST.Length - 1);
        int prev = BUNDLE_SERVER_INDEX;
        BUNDLE_SERVER_INDEX = target < BUNDLE_SERVER_INDEX ? target : target + 1;
        Debug.LogWarning(string.Format("Bundle server switched from {0} to {1}.", GameDefine.ins.BUNDLE_SERVER_PATH_ROOT_LIST[prev], GameDefine.ins.BUNDLE_SERVER_PATH_ROOT_LIST[BUNDLE_SERVER_INDEX]));
    }

    public BundleInfo CurBundleInfo
    {
        get
        {
            return m_bundleInfo;
        }
        set
        {
            m_bundleInfo = value;
        }
    }

    public PrefabLib LocalPrefabLib
    {
        get
        {
            if (m_localPrefabLib == null)
            {
                // Loaded from Resources and protobuf-decoded once; later reads return the cached
                // object.
                TextAsset textAssetRes = Resources.Load("PrefabLib", typeof(TextAsset)) as TextAsset;
                m_localPrefabLib = textAssetRes.bytes.FromProtoBuff<PrefabLib>();
            }
            return m_localPrefabLib;
        }
    }

    /// <summary>
    /// Any failure, such as a missing file or undecodable data, is logged and leaves m_bundleInfo
    /// null, which the load paths treat as "no bundle metadata".
    /// </summary>
    protected override void OnAwake()
    {
        string filePath = BUNDLE_LOCAL_PATH_ROOT + BUNDLEDATA_FILENAME;
        try
        {
            byte[] data = File.ReadAllBytes(filePath);
            m_bundleInfo = data.FromProtoBuff<BundleInfo>();
        }
        catch (Exception e)
        {
            Debug.LogWarning("Cannot load BundleInfo.\n" + e.ToString());
            m_bundleInfo = null;
        }
    }

    /// <summary>
    /// Unloads the res specified by path.
    /// </summary>
    /// <param name="path">The resource path.</param>
    public void Unload(string path)
    {
        CKRes res;
        // Paths that were never requested are ignored.
        if (!m_resDict.TryGetValue(path, out res))
        {
            return;
        }

        switch (res.m_state)
        {
            case E_CKResState.LoadedFromResources:
                // GameObjects are skipped because Resources.UnloadAsset only accepts individual
                // assets, not GameObjects.
                if (!(res.m_obj is GameObject))
                {
                    Resources.UnloadAsset(res.m_obj);
                }
                res.m_obj = null;
                // The next Load or AsyncLoad reloads this path straight from Resources.
                res.m_state = E_CKResState.UnloadedInResources;
                break;

            case E_CKResState.LoadedFromBundle:
                if (!(res.m_obj is GameObject))
                {
                    Resources.UnloadAsset(res.m_obj);
                }
                res.m_obj = null;
                // The next AsyncLoad reopens the cached file, or downloads again if the file is
                // gone.
                res.m_state = E_CKResState.UnloadedInBundle;
                break;

            // A running load cannot be cancelled. The flag makes the coroutine release the object
            // right after it fires callbacks, so waiting callers still receive it.
            case E_CKResState.DownloadingFromServer:
                res.m_willBeUnloaded = true;
                break;

            case E_CKResState.LoadingFromBundle:
                res.m_willBeUnloaded = true;
                break;

            // Unused, Error, Dead and already-unloaded records need no action.
            default:
                break;
        }
    }

    /// <summary>
    /// Load the specified resource res from Resources only.
    /// </summary>
    /// <param name="path">The resource path.</param>
    public UnityEngine.Object Load(string path, System.Type instanceType = null)
    {
        CKRes res;
        if (!m_resDict.TryGetValue(path, out res))
        {
            res = new CKRes()
            {
                m_path = path,
            };

            m_resDict.Add(path, res);
        }

        // A Dead path is never retried here.
        if (res.m_state == E_CKResState.Dead)
        {
            return null;
        }

        switch (res.m_state)
        {
            case E_CKResState.Unused:
                res.m_obj = instanceType == null ? Resources.Load(path) : Resources.Load(path, instanceType);
                // On a miss the state stays Unused, so a later AsyncLoad can still fall back to
                // cached or server bundles.
                if (res.m_obj != null)
                {
                    res.m_state = E_CKResState.LoadedFromResources;
                }
                break;

            // An object already loaded by either route is returned as is, including bundle assets.
            case E_CKResState.LoadedFromResources:
            case E_CKResState.LoadedFromBundle:

                break;

            case E_CKResState.UnloadedInResources:
                res.m_obj = instanceType == null ? Resources.Load(path) : Resources.Load(path, instanceType);
                res.m_state = E_CKResState.LoadedFromResources;
                break;

            // In-flight, Error and UnloadedInBundle records return whatever m_obj holds at the
            // moment, and no load is started.
            default:
                break;
        }

        return res.m_obj;
    }

    public E_CKResState GetState(string path)
    {
        CKRes res;
        if (!m_resDict.TryGetValue(path, out res))
        {
            // A path never requested reports Unused, the same as a record created but never
            // loaded. CKResPackage uses this to find paths already held elsewhere.
            return E_CKResState.Unused;
        }

        return res.m_state;
    }

    /// <summary>
    /// Asynchronously load resource from Resources, the local bundle cache or the bundle server.
    /// </summary>
    /// <param name="path">The resource path.</param>
    /// <param name="onLoaded">The callback when load finish. Param is the loaded resource.</param>
    /// <param name="instanceType">The type to load from Resources.</param>
    /// <param name="fileFormat">The bundle file extension.</param>
    /// <param name="forceDownload">Whether to download from the server without caching.</param>
    public void AsyncLoad(string path, Action<CKRes> onLoaded, Type instanceType = null, string fileFormat = ".unity3d", bool forceDownload = false)
    {
        // Every branch either invokes the callback now or queues it on the record, so a null
        // callback is rejected up front.
        if (onLoaded == null)
        {
            throw new ArgumentNullException("onLoaded");
        }

        CKRes res;
        if (!m_resDict.TryGetValue(path, out res))
        {
            res = new CKRes()
            {
                m_path = path,
            };

            m_resDict.Add(path, res);
        }
        // Overwritten on every call, so the latest extension decides the file name and the Format
        // of the next bundle load.
        res.m_fileFormat = fileFormat;

        // For example, "ui/icons/a" gives "ui/icons/", which is used below to create the cache
        // folder before a download writes into it.
        string folderPath = GetFileFolder(path);
        CKResAttr resAttr;
        if (!m_resAttrDict.TryGetValue(folderPath, out resAttr))
        {
            resAttr = new CKResAttr()
            {
                m_folderPath = folderPath,
                m_bundleServerPathRoot = BUNDLE_SERVER_PATH_ROOT,
                m_bundleLocalPathRoot = BUNDLE_LOCAL_PATH_ROOT,
            };
        }

        string bundleFolderPath = resAttr.m_bundleLocalPathRoot + folderPath;
        // For example, path "ui/icons/a" with ".png" gives <local root>ui/icons/a.png.
        string bundlePath = resAttr.m_bundleLocalPathRoot + path + fileFormat;

        // A forced request skips Resources and the cache check. It joins a download already
        // running for the path instead of starting a second one. LoadServerBundle with true also
        // skips the BundleInfo listing check and does not write the file to the cache.
        if (forceDownload)
        {
            if (res.m_state == E_CKResState.DownloadingFromServer)
            {
                res.AddOnLoaded(onLoaded);
                return;
            }
            else
            {
                res.m_state = E_CKResState.DownloadingFromServer;
                CheckBundlePath(bundleFolderPath);
                res.AddOnLoaded(onLoaded);
                StartCoroutine(LoadServerBundle(path, res, resAttr, true));
            }
            return;
        }

        switch (res.m_state)
        {
            // First request: Resources, then the cached file, then the server.
            case E_CKResState.Unused:
                res.m_obj = instanceType == null ? Resources.Load(path) : Resources.Load(path, instanceType);
                if (res.m_obj != null)
                {
                    res.m_state = E_CKResState.LoadedFromResources;
                    // The callback runs synchronously here, before AsyncLoad returns.
                    onLoaded.Invoke(res);
                }
                else
                {
                    if (File.Exists(bundlePath))
                    {
                        // The MD5 of the cached file goes to BundleInfo; when it reports that a
                        // download is needed, the file is fetched again instead of being used.
                        if (m_bundleInfo != null && m_bundleInfo.ShouldDownloadBundle(path, BundleMeta.GetMD5HashFromFile(bundlePath)))
                        {
                            res.m_state = E_CKResState.DownloadingFromServer;
                            CheckBundlePath(bundleFolderPath);
                            res.AddOnLoaded(onLoaded);
                            StartCoroutine(LoadServerBundle(path, res, resAttr, forceDownload));
                        }
                        else
                        {
                            res.m_state = E_CKResState.LoadingFromBundle;
                            res.AddOnLoaded(onLoaded);
                            StartCoroutine(LoadLocalBundle(path, res, resAttr));
                        }
                    }
                    else
                    {
                        res.m_state = E_CKResState.DownloadingFromServer;
                        CheckBundlePath(bundleFolderPath);
                        res.AddOnLoaded(onLoaded);
                        StartCoroutine(LoadServerBundle(path, res, resAttr, forceDownload));
                    }
                }
                break;

            // Already loaded: the callback runs at once with the shared record.
            case E_CKResState.LoadedFromResources:
            case E_CKResState.LoadedFromBundle:
                onLoaded.Invoke(res);
                break;

            case E_CKResState.UnloadedInResources:
                res.m_obj = instanceType == null ? Resources.Load(path) : Resources.Load(path, instanceType);
                res.m_state = E_CKResState.LoadedFromResources;
                onLoaded.Invoke(res);
                break;

            // A coroutine is already running for this record; it fires the queued callback when it
            // ends.
            case E_CKResState.DownloadingFromServer:
            case E_CKResState.LoadingFromBundle:
                res.AddOnLoaded(onLoaded);
                break;

            case E_CKResState.UnloadedInBundle:
                // A cached file is reused without the hash check applied to first requests.
                if (File.Exists(bundlePath))
                {
                    res.m_state = E_CKResState.LoadingFromBundle;
                    res.AddOnLoaded(onLoaded);
                    StartCoroutine(LoadLocalBundle(path, res, resAttr));
                }
                else
                {
                    res.m_state = E_CKResState.DownloadingFromServer;
                    CheckBundlePath(bundleFolderPath);
                    res.AddOnLoaded(onLoaded);
                    StartCoroutine(LoadServerBundle(path, res, resAttr, forceDownload));
                }
                break;

            // A retriable failure downloads again; m_retry keeps the failure count across
            // attempts.
            case E_CKResState.Error:
                res.m_state = E_CKResState.DownloadingFromServer;
                CheckBundlePath(bundleFolderPath);
                res.AddOnLoaded(onLoaded);
                StartCoroutine(LoadServerBundle(path, res, resAttr, forceDownload));
                break;

            // Only Dead reaches here, since every other state has a case. The callback runs at
            // once with a null object.
            default:
                res.m_obj = null;
                onLoaded.Invoke(res);
                break;
        }
    }

    /// <summary>
    /// Fills the record from a finished WWW according to its format. Bytes and Text always succeed
    /// and leave m_obj null, so callers that test m_obj to detect success see null for those
    /// formats.
    /// </summary>
    private void GetObjFromWWW(WWW www, E_CKResFormat format, CKRes res)
    {
        switch (format)
        {
            case E_CKResFormat.AudioClip:
                res.m_obj = www.audioClip;
                res.m_state = res.m_obj != null ? E_CKResState.LoadedFromBundle : E_CKResState.Error;
                break;

            case E_CKResFormat.Bytes:
                res.m_obj = null;
                res.m_bytes = www.bytes;
                res.m_state = E_CKResState.LoadedFromBundle;
                break;

            case E_CKResFormat.Text:
                res.m_obj = null;
                res.m_text = www.text;
                // Text resources also keep UTF-8 bytes, so m_bytes is set for both raw formats.
                res.m_bytes = Encoding.UTF8.GetBytes(res.m_text);
                res.m_state = E_CKResState.LoadedFromBundle;
                break;

            case E_CKResFormat.Texutre:
                res.m_obj = www.texture;
                res.m_state = res.m_obj != null ? E_CKResState.LoadedFromBundle : E_CKResState.Error;
                break;

            case E_CKResFormat.TextureNonReadable:
                // The ".png" and ".jpg" extensions map here; a non-readable texture keeps no
                // CPU-side pixel copy.
                res.m_obj = www.textureNonReadable;
                res.m_state = res.m_obj != null ? E_CKResState.LoadedFromBundle : E_CKResState.Error;
                break;

            default:
                res.m_obj = null;
                res.m_state = E_CKResState.Error;
                break;
        }
    }

    private IEnumerator LoadLocalBundle(string resourcePath, CKRes ckres, CKResAttr ckresattr)
    {
        // Built the same way AsyncLoad built bundlePath, so this reads the file AsyncLoad checked
        // for.
        string filePath = ckresattr.m_bundleLocalPathRoot + resourcePath + ckres.m_fileFormat;

        switch (ckres.Format)
        {
            case E_CKResFormat.AssetBundle:
                byte[] bundleBytes = null;
                try
                {
                    bundleBytes = File.ReadAllBytes(filePath);
                }
                catch (Exception e)
                {
                    // A read failure sets Error and fires callbacks, leaving the file on disk.
                    CKDebug.LogError(e.ToString());
                    Debug.LogWarning(e.ToString());
                    ckres.m_obj = null;
                    ckres.m_state = E_CKResState.Error;
                    ckres.FireOnLoaded();
                    yield break;
                }

                AssetBundleCreateRequest req = AssetBundle.CreateFromMemory(bundleBytes);
                yield return req;

                // A file that does not decode as a bundle is deleted, so the next request for this
                // Error record downloads a fresh copy.
                if (req == null || !req.isDone || req.assetBundle == null)
                {
                    CKDebug.LogError("Load bundle error.");
                    Debug.LogWarning("Load bundle error.");
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch (Exception e)
                    {
                        CKDebug.LogError(e.ToString());
                        Debug.LogWarning(e.ToString());
                    }
                    ckres.m_obj = null;
                    ckres.m_state = E_CKResState.Error;
                    ckres.FireOnLoaded();
                    yield break;
                }

                // Only the bundle's main asset is kept. Unload(false) frees the bundle container
                // but keeps that loaded asset alive.
                ckres.m_obj = req.assetBundle.mainAsset;
                ckres.m_state = E_CKResState.LoadedFromBundle;
                req.assetBundle.Unload(false);
                break;

            default:
                {
                    WWW www = new WWW("file://" + filePath);
                    yield return www;
                    if (!www.isDone || www.error != null)
                    {
                        CKDebug.LogError("Load bundle error.");
                        Debug.LogWarning("Load bundle error.");
                        Debug.LogWarning(www.error + "\n" + filePath);
                        try
                        {
                            File.Delete(filePath);
                        }
                        catch (Exception e)
                        {
                            CKDebug.LogError(e.ToString());
                            Debug.LogWarning(e.ToString());
                        }
                        ckres.m_obj = null;
                        ckres.m_state = E_CKResState.Error;
                        ckres.FireOnLoaded();
                        yield break;
                    }

                    GetObjFromWWW(www, ckres.Format, ckres);
                    break;
                }
        }

        // Callbacks fire before the pending-unload check, so callers waiting on an unload-marked
        // load still receive the object once.
        ckres.FireOnLoaded();

        if (ckres.m_willBeUnloaded)
        {
            ckres.m_willBeUnloaded = false;
            if (!(ckres.m_obj is GameObject))
            {
                Resources.UnloadAsset(ckres.m_obj);
            }
            ckres.m_obj = null;
            ckres.m_state = E_CKResState.UnloadedInBundle;
        }
    }

    private void CheckBundlePath(string folderPath)
    {
        if (!Directory.Exists(folderPath))
        {
            Directory.CreateDirectory(folderPath);
        }
    }

    private IEnumerator LoadServerBundle(string resourcePath, CKRes ckres, CKResAttr ckresattr, bool forceDownload)
    {
        // When metadata exists but does not list the path, the path becomes Dead without a network
        // request.
        if (!forceDownload && m_bundleInfo != null && !m_bundleInfo.Contains(resourcePath))
        {
            ckres.m_state = E_CKResState.Dead;
            ckres.m_obj = null;
            ckres.FireOnLoaded();
            yield break;
        }

        // Server URL and cache path share the relative part, for example root + "ui/a.unity3d".
        string url = ckresattr.m_bundleServerPathRoot + resourcePath + ckres.m_fileFormat;
        string localFilePath = ckresattr.m_bundleLocalPathRoot + resourcePath + ckres.m_fileFormat;
        WWW www = new WWW(url);
        yield return www;

        if (!www.isDone || www.error != null)
        {
            Debug.LogWarning(www.error + "\n" + url);
            // See MAX_RETRY_TIMES: Error allows another AsyncLoad to retry, and Dead ends retries.
            if (ckres.m_retry >= MAX_RETRY_TIMES)
            {
                ckres.m_state = E_CKResState.Dead;
            }
            else
            {
                ckres.m_state = E_CKResState.Error;
                ckres.m_retry++;
            }
            ckres.m_obj = null;
            // Nothing was loaded, so any pending unload is dropped.
            ckres.m_willBeUnloaded = false;
            ckres.FireOnLoaded();
            yield break;
        }

        if (!forceDownload)
        {
            try
            {
                // A failed write is reported to the player as a disk-space message, but the load
                // goes on from the bytes in memory.
                File.WriteAllBytes(localFilePath, www.bytes);
            }
            catch (Exception e)
            {
                CKDebug.LogError(e.ToString());
                Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("ERR_DiskSpace"));
            }
        }

        switch (ckres.Format)
        {
            case E_CKResFormat.AssetBundle:
                byte[] bundleBytes = www.bytes;
                AssetBundleCreateRequest req = AssetBundle.CreateFromMemory(bundleBytes);

                // Between download and decode the record reads as LoadingFromBundle; an Unload
                // during this time still only sets the deferred flag.
                ckres.m_state = E_CKResState.LoadingFromBundle;
                yield return req;

                if (req == null || !req.isDone || req.assetBundle == null)
                {
                    CKDebug.LogError("Load bundle error.");
                    Debug.LogWarning("Load bundle error.");
                    try
                    {
                        File.Delete(localFilePath);
                    }
                    catch (Exception e)
                    {
                        CKDebug.LogError(e.ToString());
                        Debug.LogWarning(e.ToString());
                    }
                    ckres.m_obj = null;
                    // A downloaded bundle that does not decode becomes Dead rather than Error, so
                    // it is not downloaded again, and its cached copy is deleted.
                    ckres.m_state = E_CKResState.Dead;
                    ckres.FireOnLoaded();
                    yield break;
                }

                ckres.m_obj = req.assetBundle.mainAsset;
                ckres.m_state = E_CKResState.LoadedFromBundle;
                req.assetBundle.Unload(false);
                break;

            default:
                GetObjFromWWW(www, ckres.Format, ckres);
                break;
        }

        ckres.FireOnLoaded();

        if (ckres.m_willBeUnloaded)
        {
            ckres.m_willBeUnloaded = false;
            if (!(ckres.m_obj is GameObject))
            {
                Resources.UnloadAsset(ckres.m_obj);
            }
            ckres.m_obj = null;
            ckres.m_state = E_CKResState.UnloadedInBundle;
        }
    }

    /// <summary>
    /// Gets the folder from resource path. Include the separator '/' at the end.
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    public static string GetFileFolder(string filePath)
    {
        // Only a slash after the first character counts: "a/b/c" gives "a/b/", while "abc" or "/x"
        // (slash at index 0) give an empty string.
        int index = filePath.LastIndexOf('/');
        return index > 0 ? filePath.Substring(0, index + 1) : string.Empty;
    }

    public static string GetFileName(string filePath)
    {
        // Same rule: "a/b/c" gives "c", and "/x" is returned unchanged.
        int index = filePath.LastIndexOf('/');
        return index > 0 ? filePath.Substring(index + 1) : filePath;
    }

    /// <summary>
    /// One record per path, shared by every caller and by the running coroutine. The state, object
    /// and callback queue all live here.
    /// </summary>
    public class CKRes
    {
        public string m_path = string.Empty;

        /// <summary>
        /// Case-sensitive match on the extension; anything else, including the default ".unity3d",
        /// is treated as an AssetBundle.
        /// </summary>
        public E_CKResFormat Format
        {
            get
            {
                switch (m_fileFormat)
                {
                    case ".mp3":
                    case ".ogg":
                        return E_CKResFormat.AudioClip;

                    case ".bytes":
                        return E_CKResFormat.Bytes;

                    case ".txt":
                        return E_CKResFormat.Text;

                    case ".png":
                    case ".jpg":
                        return E_CKResFormat.TextureNonReadable;

                    default:
                        return E_CKResFormat.AssetBundle;
                }
            }
        }

        /// <summary>
        /// Starts as Unused, the enum's zero value.
        /// </summary>
        public E_CKResState m_state;

        /// <summary>
        /// Stays null for Bytes and Text resources, whose data lives in m_bytes and m_text.
        /// </summary>
        public UnityEngine.Object m_obj;

        public string m_text;

        public byte[] m_bytes = null;

        /// <summary>
        /// Counts failed downloads for this path; compared with MAX_RETRY_TIMES in
        /// LoadServerBundle.
        /// </summary>
        public int m_retry = 0;

        /// <summary>
        /// Set by Unload while a load is running; cleared by the coroutine once it acts on the flag
        /// or the download fails.
        /// </summary>
        public bool m_willBeUnloaded = false;

        /// <summary>
        /// One res may be accessed by more than one listener entity, so we need a callback list.
        /// </summary>
        public List<Action<CKRes>> m_loadedCallbacks = new List<Action<CKRes>>();

        public void AddOnLoaded(Action<CKRes> onLoaded)
        {
            if (onLoaded != null)
            {
                m_loadedCallbacks.Add(onLoaded);
            }
        }

        /// <summary>
        /// Each callback is removed before it runs, and the loop continues until the list is empty.
        /// A callback added during firing, for example by a callback that calls AsyncLoad again,
        /// also runs in this same pass.
        /// </summary>
        public void FireOnLoaded()
        {
            while (m_loadedCallbacks.Count > 0)
            {
                Action<CKRes> onLoaded = m_loadedCallbacks[0];
                m_loadedCallbacks.RemoveAt(0);
                if (onLoaded != null)
                {
                    onLoaded(this);
                }
            }
        }

        /// <summary>
        /// Set by AsyncLoad; stays null for records that only Load has touched.
        /// </summary>
        public string m_fileFormat;
    }

    /// <summary>
    /// Holds the roots captured when the object was built; the coroutines read these instead of the
    /// static properties, so a server switch does not change a URL that is already in use.
    /// </summary>
    class CKResAttr
    {
        public string m_folderPath;

        public string m_bundleServerPathRoot;

        public string m_bundleLocalPathRoot;
    }

    public enum E_CKResFormat : int
    {
        AssetBundle = 0,
        AudioClip,
        Bytes,
        Text,
        Texutre,
        TextureNonReadable,
    }

    /// <summary>
    /// Error can be retried by AsyncLoad. Dead makes AsyncLoad answer at once with a null object
    /// and makes Load return null.
    /// </summary>
    public enum E_CKResState : int
    {
        Unused = 0,
        UnloadedInResources,
        LoadedFromResources,
        DownloadingFromServer,
        LoadingFromBundle,
        UnloadedInBundle,
        LoadedFromBundle,
        Error,
        Dead,
    }
}
