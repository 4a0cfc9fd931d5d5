/*
 * Unit checks for small engine pieces: the seeded battle random source is reproducible and counts
 * its draws, and the nature factor table is indexed by two natures. SignalSlot dispatches in
 * registration order, including one-shot and self-removing handlers. MyTimer ticks on start and
 * then per interval under the frame loop that Player drives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SystemsTests
{
    [Fact]
    public void SameSeedGivesSameNumbers()
    {
        BattleRandom a = new BattleRandom(7), b = new BattleRandom(7);
        for (int i = 0; i < 100; i++) Assert.Equal(a.Range(0, 1000), b.Range(0, 1000));
        Assert.Equal(a.GetRandArray(3, 13, 10), b.GetRandArray(3, 13, 10));
        // RanCount totals every draw so far, so the 100 Range calls plus the draws made inside
        // GetRandArray come to 110.
        Assert.Equal(110, a.RanCount);
        // seed 0 is ran1 started at idum -1, whose first number is 0.41599935
        Assert.Equal(0.4159994f, new BattleRandom(0).ran(), 6);
    }

    [Fact]
    public void NatureFactorIsLookedUpByBothNaturesAndAllHasNoRow()
    {
        Assert.Equal(0.5f, E_MaidNature.Liquid.GetNatureFactor(E_MaidNature.Solid));
        // All is not a row of the factor table, so looking it up indexes past the end and throws.
        Assert.Throws<IndexOutOfRangeException>(() => E_MaidNature.All.GetNatureFactor(E_MaidNature.Gas));
    }

    [Fact]
    public void SignalsFireInOrderAndOneShotsRunOnce()
    {
        var slot = new SignalSlot();
        var log = new List<string>();
        Action<object> a = o => log.Add("a" + o), b = o => log.Add("b" + o), c = o => log.Add("c" + o);
        slot.Register(E_SignalType.OnPlayer, a, false);
        slot.Register(E_SignalType.OnPlayer, b, true);
        slot.Register(E_SignalType.OnPlayer, c, false);
        slot.Register(E_SignalType.OnPlayer, a, false);
        slot.Fire(E_SignalType.OnPlayer, 1);
        slot.Fire(E_SignalType.OnPlayer, 2);
        slot.Unregister(E_SignalType.OnPlayer, c);
        slot.Fire(E_SignalType.OnPlayer, 3);
        slot.Fire(E_SignalType.OnPlayerChange, 4);
        // a handler that unregisters itself while the slot fires: the next one still runs
        Action<object> d = null;
        d = o => { log.Add("d" + o); slot.Unregister(E_SignalType.OnPlayerChange, d); };
        slot.Register(E_SignalType.OnPlayerChange, d, false);
        slot.Register(E_SignalType.OnPlayerChange, c, false);
        slot.Fire(E_SignalType.OnPlayerChange, 5);
        slot.Fire(E_SignalType.OnPlayerChange, 6);
        // Trace: fire 1 runs a, the one-shot b and c, and a appears only once although it was
        // registered twice. Fire 2 has dropped b. Fire 3 reflects the removal of c. Fire 4 hits a
        // type with no handlers and logs nothing. Fire 5 runs d, which removes itself, then c.
        // Fire 6 runs only c.
        Assert.Equal(new[] { "a1", "b1", "c1", "a2", "c2", "a3", "d5", "c5", "c6" }, log);
    }

    [Fact]
    public void TimerFiresAtOnceThenEveryIntervalUntilStopped()
    {
        Player.Boot();
        MyTimer timer = new GameObject("Timer").AddComponent<MyTimer>();
        int count = 0;
        timer.Initiate(0.25f, () => count++);
        timer.StartRun();
        // StartRun invokes the callback immediately rather than waiting for the first 0.25 s
        // interval.
        Assert.Equal(1, count);
        Player.Frames(20);
        Assert.Equal(3, count);
        timer.StopRun();
        Player.Frames(20);
        Assert.Equal(3, count);
        Assert.False(timer.IsRun());
    }
}
