/*
 * Starts a GameRun and waits for its log to report entering GS_Startup.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartupTests
{
    [Fact]
    public void StartCommandLogsStartupAndQuits()
    {
        using (var run = new GameRun(false).Start())
        {
            run.WaitFor("Enter game state GS_Startup");
        }
    }
}
