/*
 * Screen tests boot the game in process with a default local player at a chosen level, open a
 * screen through its singleton and press it with typed click and send commands. They check the
 * tower's level gate and the stage ids a world map click hands to LoadMap. They also check
 * settings kept across a second boot, the capture card's contract and result marks, and the two
 * ways the story animation ends.
 */
using UnityEngine;
using Xunit;

// Tower, world map, settings, maid capture and the story animation (issue 13), in-process.
public class ScreensTests
{
    private static void Boot(int level)
    {
        Player.Boot();
        Player.Frames(2);
        PlayerInfo player = PlayerInfo.GetDefaultPlayerInfo();
        player.profile.lv = level;
        Singleton<PlayerInfoManager>.ins.LocalPlayer = player;
    }

    [Fact]
    public void TowerIsRefusedBelowItsLevelAndOpensFromIt()
    {
        // One level short of towerLv, Show brings up a message box with the refusal text instead
        // of the tower.
        Boot(StaticConfigure.ins.playerAttr.towerLv - 1);
        Singleton<MenuTower>.ins.Show(null);
        Assert.Contains(Localization.instance.Get("TOWER_CantEnter"), Player.Run("screen"));
        Assert.False(Singleton<MenuTower>.ins.IsShown);
        Player.Run("send MenuMessageBox OnOK");
        Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.lv++;
        Singleton<MenuTower>.ins.Show(null);
        Assert.True(Singleton<MenuTower>.ins.IsShown);
    }

    [Fact]
    public void ReleasingAStageCopiesItsIdsIntoTheMapAndLoadMap()
    {
        Boot(1);
        Singleton<MenuWorldMap>.ins.Show(null);
        // Clicking the stage selects id 1 on the map and copies it into LoadMap, with array index
        // 0 and SelectLevel set.
        Assert.Equal("", Player.Run("click MenuWorldMap/Stage"));
        Assert.Equal(1, Singleton<MenuWorldMap>.ins.m_menuWorldMap.SelectId);
        Assert.Equal(0, MonoSingleton<LoadMap>.ins.SelectArrayIdIndex);
        Assert.True(MonoSingleton<LoadMap>.ins.SelectLevel);
        Assert.Equal(1, MonoSingleton<LoadMap>.ins.SelectId);
    }

    [Fact]
    public void SettingsAreSavedAndReadBackAfterARestart()
    {
        Boot(1);
        Singleton<MenuSetting>.ins.Show(null);
        bool music = Singleton<MenuSetting>.ins.m_menuCtrl.MusicCheck.Check;
        Player.Run("click MenuSetting/MusicCheck");
        Player.Run("send MenuSetting OnExit");
        Assert.False(Singleton<MenuSetting>.ins.IsShown);
        // The second Boot starts the game again, yet the flipped music check is read back.
        Boot(1);
        Singleton<MenuSetting>.ins.Show(null);
        Assert.Equal(!music, Singleton<MenuSetting>.ins.m_menuCtrl.MusicCheck.Check);
        Assert.Equal(Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.name, Singleton<MenuSetting>.ins.m_menuCtrl.AccountID.text);
    }

    [Fact]
    public void CaptureOffersTheContractsHeldAndMarksTheResult()
    {
        Boot(1);
        var result = new BattleResult { m_getMaids = new[] { 101 } };
        Singleton<MenuMaidCatch>.ins.Show(new[] { 101 }, 1, 0, result);
        UIMaidInfoCatch card = Singleton<MenuMaidCatch>.ins.m_menuCtrl.m_maidInfo;
        // With these arguments only the big contract button is offered. Pressing the hidden small
        // one leaves the card at NoContract.
        Assert.True(card.m_btnBigContract.gameObject.activeSelf);
        Assert.False(card.m_btnSmallContract.gameObject.activeSelf);
        Player.Run("send MenuMaidCatch OnSmallContract");
        Assert.Equal(E_MaidContract.NoContract, card.m_contractState);
        Player.Run("send MenuMaidCatch OnBigContract");
        // Maid 101 is in the result's m_getMaids, so the catch shows success with the big mark.
        // For 102 the same card shows failure with the small mark.
        Player.Run("send MenuMaidCatch OnCatch");
        Assert.True(card.m_ContractBigTrans.gameObject.activeSelf);
        Assert.True(card.m_CatchSuccess.gameObject.activeSelf);

        Singleton<MenuMaidCatch>.ins.Show(new[] { 102 }, 0, 2, result);
        Player.Run("send MenuMaidCatch OnSmallContract");
        Player.Run("send MenuMaidCatch OnCatch");
        Assert.True(card.m_ContractSmallTrans.gameObject.activeSelf);
        Assert.True(card.m_CatchFail.gameObject.activeSelf);
    }

    [Fact]
    public void StoryAnimationEndsByItselfOrIsSkippedAfterTheFirstTap()
    {
        Boot(1);
        int ends = 0;
        Singleton<MenuProgressAnim>.ins.Play(10, () => ends++);
        // Left alone, animation 10 ends within 170 frames, calls back once and hides.
        Player.Frames(170);
        Assert.Equal(1, ends);
        Assert.False(Singleton<MenuProgressAnim>.ins.IsShown);

        Singleton<MenuProgressAnim>.ins.Play(11, () => ends++);
        // The first tap does nothing, and a tap 15 frames later ends the animation.
        Player.Run("send MenuProgressAnim OnTopRightClicked");
        Assert.Equal(1, ends);
        Player.Frames(15);
        Player.Run("send MenuProgressAnim OnTopRightClicked");
        Assert.Equal(2, ends);
        Assert.False(Singleton<MenuProgressAnim>.ins.IsShown);
    }
}
