/*
 * Loads a group of resource paths through CKResMgr, limits how many requests run in parallel, and
 * calls one ready callback when every path has reported back, or earlier when a time or failure
 * limit is reached. Create builds the component on a GameObject under a shared root; Start sorts
 * the paths, CheckAndLoad issues requests as slots free up (again from Update each frame), and
 * OnLoaded books each result. Destroy unloads the paths the package did not find in use elsewhere
 * and removes its GameObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Resource Package is to manage loading resources and keep it work in control.
/// </summary>
public class CKResPackage : MonoBehaviour
{
    /// <summary>
    /// One parent shared by all packages, created on first use.
    /// </summary>
    private static Transform s_resPackageRootTrans = null;

    public string[] m_resPaths = new string[0];

    public HashSet<string> m_finishedSet = new HashSet<string>();

    public HashSet<string> m_notFinishedSet = new HashSet<string>();

    /// <summary>
    /// 0 means no limit on parallel requests.
    /// </summary>
    public int m_concurrentLimit = 0;

    /// <summary>
    /// 0 disables the failure limit.
    /// </summary>
    public int m_failLimit = 0;

    /// <summary>
    /// Seconds of real time from Start; 0 or less disables the limit.
    /// </summary>
    public float m_timeLimit = 0;

    public bool m_unloadImmediately = false;

    /// <summary>
    /// Paths are marked finished without loading while this exceeds the finished count. For
    /// example, with 2 and paths A, B, C: A (2 &gt; 0) and B (2 &gt; 1) are skipped, and C (2 &gt;
    /// 2 is false) is loaded.
    /// </summary>
    public int m_lastProgress = 0;

    public int m_resCount = 0;

    public int m_curFailCount = 0;

    /// <summary>
    /// Stops CheckAndLoad from issuing new requests; requests already issued still complete.
    /// </summary>
    public bool m_paused = false;

    /// <summary>
    /// Event when done.
    /// </summary>
    private Action m_onReady;

    private float m_startTime;

    public int m_loadedLength = 0;

    public int m_waitingLength = 0;

    public int m_concurrentCount = 0;

    /// <summary>
    /// Paths already loaded or loading before this package started; they are never unloaded by it,
    /// so another owner keeps its resource.
    /// </summary>
    private HashSet<string> m_dontDestroySet = new HashSet<string>();

    private List<string> m_pathList = new List<string>();

    private static Transform RootTrans
    {
        get
        {
            if (s_resPackageRootTrans == null)
            {
                GameObject resPackageRootGO = new GameObject("ResPackRoot");
                s_resPackageRootTrans = resPackageRootGO.transform;
                s_resPackageRootTrans.localPosition = Vector3.zero;
                s_resPackageRootTrans.localRotation = Quaternion.identity;
                s_resPackageRootTrans.localScale = Vector3.one;
            }
            return s_resPackageRootTrans;
        }
    }

    /// <summary>
    /// Also true for a package with no paths to load.
    /// </summary>
    public bool IsReady
    {
        get
        {
            return m_notFinishedSet.Count == 0;
        }
    }

    private void Start()
    {
        for (int i = 0; i < m_resPaths.Length; i++)
        {
            var path = m_resPaths[i];
            // Duplicate paths are loaded once.
            if (m_notFinishedSet.Contains(path) || m_finishedSet.Contains(path))
            {
                continue;
            }

            if (m_lastProgress > m_finishedSet.Count)
            {
                m_finishedSet.Add(path);
            }
            else
            {
                m_notFinishedSet.Add(path);
                m_pathList.Add(path);
            }

            var state = MonoSingleton<CKResMgr>.ins.GetState(path);
            if (state == CKResMgr.E_CKResState.LoadedFromBundle
                || state == CKResMgr.E_CKResState.LoadedFromResources
                || state == CKResMgr.E_CKResState.DownloadingFromServer
                || state == CKResMgr.E_CKResState.LoadingFromBundle)
            {
                m_dontDestroySet.Add(path);
            }
        }

        m_resCount = m_notFinishedSet.Count;

        m_startTime = Time.realtimeSinceStartup;

        // With nothing to request, the ready callback runs here, because OnLoaded will never be
        // called.
        if (m_pathList.Count <= 0)
        {
            if (m_onReady != null && IsReady)
            {
                m_onReady();
                m_onReady = null;
            }
            return;
        }

        CheckAndLoad();
    }

    private void CheckAndLoad()
    {
        if (m_paused)
        {
            return;
        }

        while ((m_concurrentLimit == 0 || m_concurrentCount < m_concurrentLimit) && m_pathList.Count > 0)
        {
            string path = m_pathList[0];
            // AsyncLoad can call OnLoaded synchronously, before the increment below. The count
            // then drops to -1 and comes back to 0, so it stays balanced.
            MonoSingleton<CKResMgr>.ins.AsyncLoad(path, OnLoaded);
            m_pathList.RemoveAt(0);
            ++m_concurrentCount;
        }
    }

    private void OnLoaded(CKResMgr.CKRes res)
    {
        // A null object counts as a failure, but the path is still booked as finished.
        if (res.m_obj == null)
        {
            ++m_curFailCount;
        }

        m_notFinishedSet.Remove(res.m_path);
        --m_concurrentCount;
        m_finishedSet.Add(res.m_path);

        if (m_unloadImmediately && !m_dontDestroySet.Contains(res.m_path))
        {
            MonoSingleton<CKResMgr>.ins.Unload(res.m_path);
        }

        if (m_onReady != null && IsReady)
        {
            m_onReady();
            m_onReady = null;
        }
    }

    private void Update()
    {
        m_loadedLength = m_finishedSet.Count;
        m_waitingLength = m_notFinishedSet.Count;

        // Once the time limit passes, the callback fires even with paths pending, and no new
        // requests are issued.
        if (m_timeLimit > 0f && Time.realtimeSinceStartup - m_startTime > m_timeLimit)
        {
            if (m_onReady != null)
            {
                m_onReady();
                m_onReady = null;
            }
            return;
        }

        // The failure limit ends the package the same way as the time limit.
        if (m_failLimit > 0 && m_curFailCount >= m_failLimit)
        {
            if (m_onReady != null)
            {
                m_onReady();
                m_onReady = null;
            }
            return;
        }

        CheckAndLoad();
    }

    /// <summary>
    /// The timer starts in Start, not here, so it begins when the component first runs.
    /// </summary>
    public static CKResPackage Create(Action onReady,
                                      string[] resPaths,
                                      int concurrentLimit = 0,
                                      float timeLimit = 20f,
                                      int failLimit = 0,
                                      bool unloadImmediately = false,
                                      int lastProgress = 0)
    {
        GameObject packageGO = new GameObject("ResPack");
        Transform packageTrans = packageGO.transform;
        packageTrans.parent = RootTrans;
        packageTrans.localPosition = Vector3.zero;
        packageTrans.localRotation = Quaternion.identity;
        packageTrans.localScale = Vector3.one;

        CKResPackage package = packageGO.AddComponent<CKResPackage>();
        package.m_resPaths = resPaths;
        package.m_onReady = onReady;
        package.m_concurrentLimit = concurrentLimit;
        package.m_timeLimit = timeLimit;
        package.m_failLimit = failLimit;
        package.m_unloadImmediately = unloadImmediately;
        package.m_lastProgress = lastProgress;
        return package;
    }

    public static void Destroy(CKResPackage package)
    {
        // Tolerates a null package, and skips unloading when the manager has no instance.
        for (int i = 0; package != null && i < package.m_resPaths.Length; i++)
        {
            if (MonoSingleton<CKResMgr>.HasInstance && package != null && !package.m_dontDestroySet.Contains(package.m_resPaths[i]))
            {
                MonoSingleton<CKResMgr>.ins.Unload(package.m_resPaths[i]);
            }
        }
        if (package != null && package.gameObject != null)
        {
            GameObject.Destroy(package.gameObject);
        }
    }
}
