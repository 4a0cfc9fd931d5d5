using System;
using System.Collections.Generic;

/// <summary>
/// Starts battles. The server settles a boss attack when it accepts it, so a boss battle is its
/// log (the assist boss and its clones against the player) handed to the finish handler.
/// </summary>
public static class BattleProxy
{
    public static void StartBossBattle(int playerId, int bossId, int bossLv, AssistBossInfo info, Action<BattleLog> onFinish)
    {
        BattleLog log = new BattleLog();
        log.m_battleType = E_BattleType.Boss;
        log.m_init = new BattleInitInfo();
        log.m_init.m_team2Init = new BattleInitTeam();

        // The boss stands first, its clones after it; a clone id with no row is an empty slot.
        int[] ids = { bossId, info.nCloneID0, info.nCloneID1, info.nCloneID2, info.nCloneID3 };
        List<BattleUnit> units = new List<BattleUnit>();
        for (int i = 0; i < ids.Length; i++)
        {
            AssistBossConfigure conf = StaticConfigure.ins.assistBossConfigure.Find(x => x.id == ids[i]);
            if (conf != null)
            {
                units.Add(conf.GetBattleUnit(i + 1, playerId, i + 1, i == 0 ? E_BattleUnitType.Boss : E_BattleUnitType.None, bossLv));
            }
        }
        log.m_init.m_team2Init.SetFighters(units);

        onFinish(log);
    }

    /// <summary>
    /// The tutorial's scripted battle, played from its own log: the prepare menu shows the
    /// player's team, and the battle starts from it.
    /// </summary>
    public static void StartTutorialBattle(BattleLog log, bool isServerBattle, Action onFinish)
    {
        log.m_isServerBattle = isServerBattle;
        BattleManager.ins.m_log = log;
        BattleManager.ins.m_onFinish = onFinish;
        Singleton<MenuBattlePrepare>.ins.Show(log);
    }
}
