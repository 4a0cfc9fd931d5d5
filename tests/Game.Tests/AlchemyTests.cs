extern alias server;
using System;
using UnityEngine;
using Xunit;

// Alchemy (jobs-ui J10): the formula list with its level locks, the details, and the "finish now" box.
public class AlchemyTests
{
    public AlchemyTests()
    {
        GameRun.Boot();
        MenuLogin.EnterLocalMode();
    }

    // The lobby's alchemy button, logged in; the server stand-in's alice has maid 101 in pot 1.
    [Fact]
    public void OpenAlchemyShowsFormulasTheirDetailAndThePotsSkills()
    {
        using (var run = new GameRun())
        {
            server::GameServer.Player alice = run.Server.AddPlayer("alice", "pw");
            alice.Maids.Add(new server::SimpleJson.JsonObject { { "id", 7 }, { "configid", 101 } });
            // The formation names the maid by its id 7, not its config 101.
            alice.Profile["alchemyformation"] = new long[] { 7, 0, 0, 0 };
            run.Start().LogIn("alice").WaitFor("onSocBossList");
            run.CloseAnnouncement();
            run.Send("send MenuLobby OnAlchemy").Shows("mAlchemyLevel: Alchemy level : 1\n  mAlchemyExp: Alchemy exp : 0 / 100\n  Pot1: Idle pot");
            run.Send("click mButtonFormula").Shows("mName: Bomb(0)\n  mProficiency: Alchemy level needed : 1\n  mName: Attack potion\n");
            run.Send("click Formula1").Shows("mDetailName: Bomb");
            run.Send("click mButtonBack");
            // Pot1 opens its maid's skill tip; the description is checked only for its leading
            // color tag.
            Assert.Contains("m_lbDesc: [ffe3b5]", run.Send("click Pot1").Shows("m_lbName: Steady hand"));
            // Exit must unload the alchemy menu, so the lobby shows with no MenuMetallurge left.
            Assert.DoesNotContain("MenuMetallurge", run.Send("click mButtonExit").Shows("MenuLobby"));
        }
    }

    [Theory]
    [InlineData(299, true)]
    [InlineData(300, false)]
    public void FormulaAboveTheAlchemyLevelIsLocked(int aexp, bool locked)
    {
        // Setting exp on the local profile is enough: 299 keeps Formula2 locked with a bare name,
        // while 300 unlocks it and appends the "(0)" that unlocked rows carry.
        PlayerInfoManager.ins.LocalPlayer.profile.Aexp = aexp;
        MenuMetallurge.ins.Show();
        // The frames let Show and the tab switch build their rows before GameObject.Find looks for
        // them.
        Player.Frames(2);
        Player.Run("click mButtonFormula");
        Player.Frames(2);
        SingleFormulaController row = GameObject.Find("Formula2").GetComponent<SingleFormulaController>();
        Assert.Equal(locked, row.mLock.enabled);
        Assert.Equal(locked ? "Attack potion" : "Attack potion(0)", row.mName.text);
        Assert.False(GameObject.Find("Formula1").GetComponent<SingleFormulaController>().mLock.enabled);
        // Unloading and one frame leave the next theory row to start without the menu.
        MenuMetallurge.ins.Unload();
        Player.Frames(1);
    }

    // 125 s left: 3 gold at 60 s a gold, 21 friend points at 6 s a point.
    [Theory]
    [InlineData(3, 0, "mButtonGold", "True")]
    [InlineData(2, 99, "mButtonGold", "pam_finish_confirm_error_gold")]
    [InlineData(0, 21, "mButtonPoint", "False")]
    [InlineData(99, 20, "mButtonPoint", "pam_finish_confirm_error_point")]
    public void FinishNowCostsTheTimeLeftAndRefusesWhenShort(int gold, int points, string button, string expected)
    {
        // With 125 s left, 125 / 60 = 2.08 rounds up to 3 gold and 125 / 6 = 20.8 rounds up to 21
        // points, so the 2-gold and 20-point rows each fall one short.
        AlchemyPotInfo pot = new AlchemyPotInfo { id = 1, PotState = AlchemyPotState.Metallurge, endTime = ServerTime.DateTime2CPPTime(DateTime.Now.AddSeconds(125)) };
        string answer = null;
        // The callback gets true for a gold finish and false for a points finish, and answer stays
        // null if it is never called.
        AlchemyFinishRightNowBox.ins.Show(gold, points, pot, byGold => answer = byGold.ToString());
        Assert.Contains("Finish now for 3 gold or 21 friend points?", GameRun.PlayerScreen());
        Player.Run("click " + button);
        Player.Frames(1);
        // A pam_ key marks a refusal: the box must not call back and instead shows that localized
        // message, which is then dismissed.
        if (expected.StartsWith("pam_"))
        {
            Assert.Null(answer);
            Assert.Contains("m_lbText: " + Localization.instance.Get(expected), Player.Run("screen"));
            Player.Run("send MenuMessageBox OnOK");
        }
        else
        {
            Assert.Equal(expected, answer);
        }
        // Paid or refused, the box closes.
        Assert.False(AlchemyFinishRightNowBox.ins.IsShown);
    }
}
