using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartupTests
{
    [Fact]
    public void BootEntersStartupState()
    {
        Player.Boot();
        Player.Frames(1);
        Assert.IsType<GS_Startup>(MonoSingleton<GameStateManager>.ins.CurState);
    }

    [Fact]
    public void StartCommandLogsStartupAndQuits()
    {
        using (var run = new GameRun(false).Start())
        {
            run.WaitFor("Enter game state GS_Startup");
        }
    }
}
