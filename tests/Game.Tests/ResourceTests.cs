/*
 * Resource tests give each test its own temp folder and point GAME_DATA_DIR at it before booting.
 * Bundle files written under that folder are served by the test server's content server. Load
 * starts an AsyncLoad and pumps frames until its callback arrives, so CKResMgr state can be
 * checked by path after each load. Dispose stops the server, restores the bundle roots and the
 * variable, and deletes the folder.
 */
extern alias server;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

// CKResMgr and what stands on it, each test in a fresh data folder and scene, bundles served by the
// server stand-in's content server from a temp folder.
public class ResourceTests : IDisposable
{
    private readonly string m_dir = Path.Combine(Path.GetTempPath(), "game-res-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// The bundle roots are saved here so Dispose can put back what Serve and the time-limit test
    /// replace.
    /// </summary>
    private readonly string[] m_roots = GameDefine.ins.BUNDLE_SERVER_PATH_ROOT_LIST;
    private readonly string m_dataDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
    private server::GameServer.Server m_server;

    public ResourceTests()
    {
        // This is set before Player.Boot, so the booted game keeps its data inside m_dir, which
        // Dispose deletes.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(m_dir, "data"));
        Player.Boot();
    }

    public void Dispose()
    {
        m_server?.Stop();
        GameDefine.ins.BUNDLE_SERVER_PATH_ROOT_LIST = m_roots;
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_dataDir);
        Directory.Delete(m_dir, true);
    }

    private static CKResMgr Mgr
    {
        get { return MonoSingleton<CKResMgr>.ins; }
    }

    // Serves "path=text" bundles and points the game at the server.
    private void Serve(params string[] bundles)
    {
        foreach (string b in bundles)
        {
            // For example, "Item96/icon_a=icon A" becomes content/bundles/Item96/icon_a.unity3d
            // holding "icon A". Only the text between the first and second '=' is written.
            string file = Path.Combine(m_dir, "content", "bundles", b.Split('=')[0] + ".unity3d");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, b.Split('=')[1]);
        }
        m_server = new server::GameServer.Server { ContentDir = Path.Combine(m_dir, "content") };
        m_server.Start();
        // The only bundle root is now the server's content port on loopback.
        GameDefine.ins.BUNDLE_SERVER_PATH_ROOT_LIST = new[] { "http://127.0.0.1:" + m_server.ContentPort + "/" };
    }

    private static CKResMgr.CKRes Load(string path, string ext = ".unity3d", bool force = false)
    {
        CKResMgr.CKRes got = null;
        Mgr.AsyncLoad(path, r => got = r, null, ext, force);
        // Load gives up after 300 frames and then returns null.
        for (int i = 0; got == null && i < 300; i++) Player.Frames(1);
        return got;
    }

    private static string Text(CKResMgr.CKRes res)
    {
        return ((TextAsset)res.m_obj).text;
    }

    private static string LocalCopy(string path)
    {
        return CKResMgr.BUNDLE_LOCAL_PATH_ROOT + path + ".unity3d";
    }

    [Fact]
    public void ResourceComesFromResources()
    {
        Assert.Equal(File.ReadAllText(Path.Combine(Resources.root, "ConfigureVersion.txt")), Text(Load("ConfigureVersion")));
        Assert.Equal(CKResMgr.E_CKResState.LoadedFromResources, Mgr.GetState("ConfigureVersion"));
        Mgr.Unload("ConfigureVersion");
        Assert.Equal(CKResMgr.E_CKResState.UnloadedInResources, Mgr.GetState("ConfigureVersion"));
        Assert.NotNull(Mgr.Load("ConfigureVersion"));
    }

    [Fact]
    public void BundleIsDownloadedKeptAndReloadedFromTheLocalCopy()
    {
        Serve("Item96/icon_a=icon A");
        // The bundle list is fetched from the server as .bytes with force set, then decoded into
        // CurBundleInfo before any bundle load.
        Mgr.CurBundleInfo = Load("BundleInfo", ".bytes", true).m_bytes.FromProtoBuff<BundleInfo>();
        Directory.CreateDirectory(CKResMgr.BUNDLE_LOCAL_PATH_ROOT + "Item96");
        // The stale local copy is replaced: the load returns the served text and overwrites the
        // file.
        File.WriteAllText(LocalCopy("Item96/icon_a"), "stale");
        Assert.Equal("icon A", Text(Load("Item96/icon_a")));
        Assert.Equal(CKResMgr.E_CKResState.LoadedFromBundle, Mgr.GetState("Item96/icon_a"));
        Assert.Equal("icon A", File.ReadAllText(LocalCopy("Item96/icon_a")));
        // With the server stopped, the reload after Unload can only come from the local copy.
        m_server.Stop();
        m_server = null;
        Mgr.Unload("Item96/icon_a");
        Assert.Equal(CKResMgr.E_CKResState.UnloadedInBundle, Mgr.GetState("Item96/icon_a"));
        Assert.Equal("icon A", Text(Load("Item96/icon_a")));
    }

    [Fact]
    public void FailedLoadsRetryThenDieAndBadCopiesAreDeleted()
    {
        Serve("Item96/gone=x");
        Mgr.CurBundleInfo = Load("BundleInfo", ".bytes", true).m_bytes.FromProtoBuff<BundleInfo>();
        // A path missing from the bundle list is Dead on its first load.
        Assert.Equal(CKResMgr.E_CKResState.Dead, Load("Item96/unlisted").m_state);
        File.Delete(Path.Combine(m_dir, "content", "bundles", "Item96", "gone.unity3d"));
        var states = new List<CKResMgr.E_CKResState>();
        // With the served file deleted, the first four loads report Error and the fifth is Dead.
        // Later loads stay Dead and carry no object.
        for (int i = 0; i < 6; i++) states.Add(Load("Item96/gone").m_state);
        CKResMgr.E_CKResState error = CKResMgr.E_CKResState.Error, dead = CKResMgr.E_CKResState.Dead;
        Assert.Equal(new[] { error, error, error, error, dead, dead }, states);
        Assert.Null(Load("Item96/gone").m_obj);

        // Without bundle info, an empty local copy fails with Error and the copy is deleted.
        Mgr.CurBundleInfo = null;
        File.WriteAllText(LocalCopy("Item96/empty"), "");
        Assert.Equal(CKResMgr.E_CKResState.Error, Load("Item96/empty").m_state);
        Assert.False(File.Exists(LocalCopy("Item96/empty")));
    }

    [Fact]
    public void CacheEvictionUnloadsTheLeastRecentlyRequested()
    {
        Serve("Maid1024/a=A", "Maid1024/b=B", "Maid1024/c=C");
        var textures = new Dictionary<string, string>();
        // The requests run a, b, a, c, so when c arrives b is the least recently requested and
        // gets unloaded, while a stays loaded.
        foreach (string name in new[] { "a", "b", "a", "c" })
        {
            Singleton<CKResCache>.ins.LoadMaid1024(name, r => textures[name] = Text(r));
            for (int i = 0; i < 300 && !textures.ContainsKey(name); i++) Player.Frames(1);
        }
        Assert.Equal("C", textures["c"]);
        Assert.Equal(CKResMgr.E_CKResState.UnloadedInBundle, Mgr.GetState("Maid1024/b"));
        Assert.Equal(CKResMgr.E_CKResState.LoadedFromBundle, Mgr.GetState("Maid1024/a"));
        Singleton<CKResCache>.ins.ClearAll();
        Assert.Equal(CKResMgr.E_CKResState.UnloadedInBundle, Mgr.GetState("Maid1024/c"));
    }

    [Fact]
    public void PackageReportsProgressAndReadyAndUnloadsOnlyWhatItLoaded()
    {
        Serve("Item96/p1=1", "Item96/p2=2");
        // p1 is loaded before the package exists.
        Load("Item96/p1");
        int ready = 0;
        CKResPackage pkg = CKResPackage.Create(() => ready++, new[] { "Item96/p1", "Item96/p2", "Item96/none" }, 1);
        Player.Frames(1);
        // After one frame the package counts all three paths, including the unlisted one. It then
        // reports ready once, with one failure and all three handled.
        Assert.Equal(3, pkg.m_resCount);
        for (int i = 0; i < 300 && ready == 0; i++) Player.Frames(1);
        Player.Frames(1);
        Assert.True(pkg.IsReady);
        Assert.Equal(1, ready);
        Assert.Equal(1, pkg.m_curFailCount);
        Assert.Equal(3, pkg.m_loadedLength);
        Assert.Equal(0, pkg.m_waitingLength);
        // Destroying the package unloads p2, which it loaded, and leaves p1 loaded.
        CKResPackage.Destroy(pkg);
        Assert.Equal(CKResMgr.E_CKResState.LoadedFromBundle, Mgr.GetState("Item96/p1"));
        Assert.Equal(CKResMgr.E_CKResState.UnloadedInBundle, Mgr.GetState("Item96/p2"));
    }

    [Fact]
    public void PackageIsReadyAtItsTimeLimit()
    {
        // This listener never answers, so the bundle request stays pending.
        var silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        GameDefine.ins.BUNDLE_SERVER_PATH_ROOT_LIST = new[] { "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/" };
        bool ready = false;
        // With a 0.3 limit, the ready callback runs between frame 5 and frame 15 although nothing
        // loaded, and IsReady stays false.
        CKResPackage pkg = CKResPackage.Create(() => ready = true, new[] { "Item96/slow" }, 0, 0.3f);
        Player.Frames(5);
        Assert.False(ready);
        Player.Frames(10);
        Assert.True(ready);
        Assert.False(pkg.IsReady);
        silent.Stop();
    }
}
