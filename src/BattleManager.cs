using System;
using UnityEngine;

//*************************************************************************
/// <summary>
/// The battle in progress: its log and finish handler, and the view that plays it once the
/// player starts it. Destroying its object ends the battle.
/// </summary>
//*************************************************************************
public class BattleManager : MonoSingleton<BattleManager>
{
    public BattleLog m_log;
    public Action m_onFinish;

    public void StartBattle()
    {
        Singleton<MenuBattle>.ins.Show(m_log);
        gameObject.AddComponent<BattleView>();
    }
}
