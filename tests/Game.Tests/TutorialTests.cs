/*
 * Drives the tutorial flows end to end through the simulated player. Each test boots a local-mode
 * game, starts tours through TutorialManager, then waits for dialogue on the screen dump and sends
 * clicks or menu messages to advance. The When helper is the shared step: it polls for the text,
 * then runs commands that must all succeed. Finished in-client tours are kept in the
 * CLIENT_TUTORIAL PlayerPrefs entry, which the tests read and seed to check the once-per-player
 * rule.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Tutorials and plot staging (jobs-systems J23-J26): the guided tours of each family with the plot dialogue,
// started through TutorialManager as the game does, and the once-per-player rule. The beginner guide's opening
// battle runs in LoginTests' new player (GameRun.PlayOpeningBattle).
public class TutorialTests
{
    public TutorialTests()
    {
        GameRun.Boot("game-tests-" + Guid.NewGuid().ToString("N"));
        MenuLogin.EnterLocalMode();
        Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.lv = 5;
    }

    // Runs frames until the screen shows text (failing after 20 s), then runs the commands.
    private static string When(string text, params string[] commands)
    {
        string screen = "";
        // Polls up to 120 times, five frames apart, re-reading the screen dump each time; if the
        // text never shows, the Contains assertion below fails with the last dump.
        for (int i = 0; i < 120 && !(screen = Player.Run("screen")).Contains(text); i++) Player.Frames(5);
        Assert.Contains(text, screen);
        Player.Frames(2);
        // Player.Run is expected to return an empty string when a command succeeds, so any
        // returned text fails here and appears in the assertion message.
        foreach (string c in commands) Assert.Equal("", Player.Run(c));
        Player.Frames(2);
        return screen;
    }

    [Fact]
    public void ShopTourStagesItsPlotAndKeepsTheGuideFlagLocal()
    {
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured so that the end of the test can check what the tour logged.
        Console.SetOut(log);
        try
        {
            Singleton<TutorialManager>.ins.StartBeforeMission(1);
            string screen = When("before the next mission.", "click MenuPlot");
            Assert.Contains("m_lbName: Fira", screen);
            Assert.Contains("m_lbName: The Butler", screen);
            When("Ah, the new master. Welcome.", "click MenuPlot");
            screen = When("everything a master needs.", "click MenuPlot");
            Assert.DoesNotContain("The Butler", screen);
            Assert.Contains("m_lbName: Lulu", screen);
            When("shopping together!", "click MenuPlot");
            When("Tap Gacha.", "click MenuCommonTutorial/m_clickArea");
            When("Tap Store.", "click MenuCommonTutorial/m_clickArea");
            When("Tap an item", "click MenuCommonTutorial/m_clickArea");
            When("Tap Buy.", "click MenuCommonTutorial/m_clickArea");
            When("Bought!", "click MenuCommonTutorial/m_clickArea");
            Assert.False(MenuStore.ins.IsShown);
            When("little reward.", "click MenuPlot");
            When("x1000", "send MenuMissionResult OnOK");
            Player.Frames(5);
            Assert.True(MenuTutorial.ins.IsShown);
            // Finishing before-mission tour 1 moves the profile's tutorial index to 1 and leaves
            // the tutorial state.
            Assert.Equal(1, Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.tutorialIndex);
            Assert.False(Singleton<TutorialManager>.ins.IsInTutorial);
        }
        finally
        {
            // Restored in finally so that a failed assertion does not leave later tests writing
            // into the captured log.
            Console.SetOut(console);
        }
        Assert.DoesNotContain("setGuideFlag", log.ToString());
    }

    [Fact]
    public void InClientToursDriveTheMenusTheyLeadThrough()
    {
        MenuLobby.ins.Show();
        Player.Frames(5);
        Player.Run("send MenuMessageBox OnOK");     // the lobby's requests fail in local mode
        When("MenuLobby", "send MenuLobby OnTrainSub");
        foreach (string text in new[] { "collect treasure", "send one out", "Tap the main house." })
            When(text, text.StartsWith("Tap") ? "click MenuCommonTutorial/m_clickArea" : "click MenuCommonTutorial");
        When("Each route", "click MenuCommonTutorial");
        Assert.True(MenuCarriage.ins.IsShown);
        foreach (string text in new[] { "starts.", "come back later", "Tap a crystal", "train a maid", "enhance menu", "Tap Enhance.", "skills." })
            When(text, text.StartsWith("Tap") || text.EndsWith("maid") ? "click MenuCommonTutorial/m_clickArea" : "click MenuCommonTutorial");
        Assert.False(MenuCarriage.ins.IsShown);
        Assert.False(MenuMaidEnhance.ins.IsShown);

        MenuPVP.ins.Show();
        Singleton<TutorialManager>.ins.StartInClient(19);
        When("Tap the glove", "click MenuCommonTutorial/m_clickArea");
        foreach (string text in new[] { "defence formation", "Pick an opponent", "arena ranking" })
            When(text, "click MenuCommonTutorial");

        MenuWorldMap.ins.Show(null);
        Singleton<TutorialManager>.ins.StartInClient(21);
        // Starting tour 21 opens the world map's level window before its first line is shown.
        Assert.True(MenuWorldMap.ins.m_menuWorldMap.m_levelWindow.activeSelf);
        When("see the activities", "click MenuCommonTutorial/m_clickArea");
        When("always open", "click MenuCommonTutorial/m_clickArea");
        When("first activity!", "click MenuCommonTutorial");

        Singleton<TutorialManager>.ins.StartInClient(1000);
        When("Your AP is back", "click MenuCommonTutorial/m_clickArea");
        Assert.True(MenuTutorial.ins.IsShown);
        When("Gacha button at the top left", "click MenuCommonTutorial/m_clickArea");
        Player.Frames(2);
        Assert.False(MenuCommonTutorial.ins.IsShown);
        // The record lists the finished tours in the order they ran here: the lobby tour, then 19,
        // 21 and 1000.
        Assert.Contains("\"tutorials\":[25,19,21,1000]", PlayerPrefs.GetString("CLIENT_TUTORIAL"));
    }

    [Fact]
    public void InClientTutorialRunsOncePerPlayer()
    {
        // The seeded record names player 2, yet tutorial 22 still starts, so a listed tour only
        // blocks the player that the record belongs to.
        PlayerPrefs.SetString("CLIENT_TUTORIAL", "{\"playerID\":2,\"tutorials\":[22]}");
        TutorialInClient sweep = new TutorialManager().StartInClient(22);
        Assert.NotNull(sweep);
        Player.Frames(2);
        // Each call uses a new TutorialManager, so the once-only rule comes from the stored record
        // and not from instance state: once tour 22 has run it is refused, while tour 23 still
        // starts.
        Assert.Null(new TutorialManager().StartInClient(22));
        Assert.NotNull(new TutorialManager().StartInClient(23));
    }
}
