using UnityEngine;

//*********************************************************************
//  controller of MenuBattle: the player's units on the grid's five slots (by seat, an empty
//  seat's slot hidden), the skill panel and the screen flash
//*********************************************************************
public class UIMenuBattle : MenuRootController
{
    public UIGrid m_myUnitsGrid;
    public UIPanel m_skillPanel;
    public UISprite m_flash;

    public void Initialize(BattleLog log)
    {
        m_flash.alpha = 0f;
        for (int i = 0; i < 5; i++) {
            BattleUnit unit = log.m_init.Team1Units.Find(x => x.m_position == i + 1);
            Transform slot = m_myUnitsGrid.transform.GetChild(i);
            slot.gameObject.SetActive(unit != null);
            if (unit != null) {
                slot.GetComponent<UIBattleUnit>().Initialize(unit);
            }
        }
    }

    public void Refresh()
    {
        foreach (UIBattleUnit unit in m_myUnitsGrid.GetComponentsInChildren<UIBattleUnit>()) {
            unit.Refresh();
        }
    }
}
