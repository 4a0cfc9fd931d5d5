using UnityEngine;

//*********************************************************************
//  controller of MenuBattlePrepare: the player's maids on their seats (m_myTextures, seat 1
//  first, each in its UIMajouContainer, draggable to another seat); OnBattle starts the battle
//*********************************************************************
public class UIMenuBattlePrepare : MenuRootController
{
    public UITexture[] m_myTextures;

    public void Initialize(BattleLog log)
    {
        foreach (BattleUnit unit in log.m_init.Team1Units) {
            UITexture tex = m_myTextures[unit.m_position - 1];
            Singleton<CKResCache>.ins.LoadMaid256(unit.GetSpriteName(unit.m_form), res => tex.mainTexture = res.m_obj as Texture);
        }
    }

    void OnBattle()
    {
        Hide();
        BattleManager.ins.StartBattle();
    }
}
