// Design tables (J14, J16): StaticConfigure from Resources, the missing asset, CreateByBytes.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using CodeTitans.JSon;
using ProtoBuf;
using Xunit;

public class StaticConfigureTests : IDisposable
{
    /// <summary>
    /// The Resources root is captured once, so tests that point Resources.root at an empty folder
    /// can restore it.
    /// </summary>
    static readonly string s_resources = UnityEngine.Resources.root;

    /// <summary>
    /// Both ends of each test clear the cached instance and reset the root, so every test loads the
    /// tables afresh.
    /// </summary>
    public StaticConfigureTests() { Reset(); UnityEngine.Resources.root = s_resources; }

    public void Dispose() { Reset(); UnityEngine.Resources.root = s_resources; }

    [Fact]
    public void InsLoadsTheTablesTheJobsRead()
    {
        StaticConfigure conf = StaticConfigure.ins;

        Assert.Equal(File.ReadAllText(Path.Combine(s_resources, "ConfigureVersion.txt")), conf.version.ToString());
        Assert.True(conf.playerAttr.towerLv > 1 && conf.playerAttr.APRecovery > 0 && conf.playerAttr.alchemyAccelarateGold > 0);
        Assert.Equal(5, conf.hunters.Length);
        // Every shop entry must name an item found in the items table.
        Assert.All(conf.Shops, shop => Assert.NotNull(conf.items.Find(x => x.ItemId == shop.ItemId)));
        Assert.Contains(conf.achievementConfigure, a => a.ID == 3 && a.SubType == 1 && a.IsShow == 1);
        Assert.StartsWith("http://127.0.0.1:", conf.announceURLConfigures[0].URL);
    }

    [Fact]
    public void InsIsNullWhileTheAssetIsMissingAndRetriesLater()
    {
        UnityEngine.Resources.root = Directory.CreateTempSubdirectory().FullName;

        // With no asset under the root, ins gives null and keeps nothing, so the first access
        // after the root is restored loads the tables.
        Assert.Null(StaticConfigure.ins);
        Assert.False(StaticConfigure.HasInstance);

        UnityEngine.Resources.root = s_resources;
        Assert.NotNull(StaticConfigure.ins);
    }

    [Fact]
    public void CreateByBytesReplacesTheTablesAndRejectsBrokenData()
    {
        Assert.NotNull(StaticConfigure.ins);
        // Only version and one hunter are set. The object is written with protobuf and compressed
        // with CLZF2, the form CreateByBytes reads.
        var other = (StaticConfigure)JSonSerializer.Read("{\"version\": 7, \"hunters\": [{\"id\": 1, \"Price\": 9}]}", typeof(StaticConfigure), true);
        var stream = new MemoryStream();
        Serializer.Serialize(stream, other);

        StaticConfigure.CreateByBytes(CLZF2.Compress(stream.ToArray()));

        Assert.Equal(7, StaticConfigure.ins.version);
        Assert.Equal(9, StaticConfigure.ins.hunters.Single().Price);
        // Tables missing from the data come back as empty arrays, not as the previously loaded
        // ones.
        Assert.Empty(StaticConfigure.ins.maids);
        // Bytes that do not decode make CreateByBytes throw.
        Assert.ThrowsAny<Exception>(() => StaticConfigure.CreateByBytes(new byte[] { 0x20, 0x00 }));
    }

    [Fact]
    public void LateGrowthMirrorsEarlyUpToTheMax()
    {
        var late = new MaidConfigure { alcType = (int)E_MaidGrowth.Late, startALC = 20, maxALC = 130, maxLV = 10 };
        var early = new MaidConfigure { alcType = (int)E_MaidGrowth.Early, startALC = 20, maxALC = 130, maxLV = 10 };
        // 110 in 55 shares of 2: Early climbs 10, 9, ... 2 shares a level, Late 2, 3, ... 10; the max adds the last share.
        Assert.Equal(new[] { 20, 40, 124, 130 }, new[] { 1, 2, 9, 10 }.Select(lv => early.GetCardAlchemyValue(lv)));
        // As a worked case at level 9, Early adds 10+9+...+3 = 52 shares, 104, to the start of 20,
        // giving 124. Late adds 2+3+...+9 = 44 shares, 88, giving 108.
        Assert.Equal(new[] { 20, 24, 108, 130 }, new[] { 1, 2, 9, 10 }.Select(lv => late.GetCardAlchemyValue(lv)));
    }

    static void Reset()
    {
        // Reset clears the private static _instance through reflection, so the next call to ins
        // loads again.
        typeof(StaticConfigure).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }
}
// StaticConfigureExtension array helpers (J16).

public class StaticConfigureExtensionTests
{
    [Fact]
    public void LookupsTreatNullOrEmptyArraysAsNoMatch()
    {
        int[] none = null;
        // On a null array, Find gives default(int), which is 0.
        Assert.Equal(0, none.Find(x => true));
        Assert.Empty(new int[0].FindAll(x => true));
        Assert.False(none.Exists(1));
        // A null predicate counts as no match.
        Assert.False(new[] { 1 }.Exists((System.Predicate<int>)null));
        Assert.Equal(-1, none.IndexOf(1));
        Assert.Null(new string[0].Tail());
        Assert.Equal(new[] { 2, 3 }, new[] { 1, 2, 3 }.FindAll(x => x > 1));
        Assert.Equal(1, new[] { 5, 6 }.IndexOf(6));
    }

    [Fact]
    public void SubArrayClampsToTheEndAndRejectsNegativeStart()
    {
        int[] arr = { 1, 2, 3, 4 };
        // A length past the end is cut at the end, and a negative start gives an empty array.
        Assert.Equal(new[] { 3, 4 }, arr.SubArray(2, 10));
        Assert.Empty(arr.SubArray(-1, 2));
    }

    [Fact]
    public void PushAndConcatReturnNewArraysExceptWhenNothingIsAppended()
    {
        int[] arr = { 1, 2 };
        // Push leaves the source unchanged and returns a new array. On null, Push returns a
        // one-item array.
        int[] pushed = arr.Push(3);
        Assert.Equal(new[] { 1, 2 }, arr);
        Assert.Equal(new[] { 1, 2, 3 }, pushed);
        Assert.Equal(new[] { 7 }, ((int[])null).Push(7));
        // Appending an empty array returns the very same instance.
        Assert.Same(arr, arr.Concat(new int[0]));
        Assert.Equal(new[] { 1, 2, 5 }, arr.Concat(new[] { 5 }));
        Assert.Equal(new[] { 5 }, ((int[])null).Concat(new[] { 5 }));
    }
}
