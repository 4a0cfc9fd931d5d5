/*
 * Gates the tower menu by player level and passes a close callback to it. Show(Action) enters the
 * tower engine and stores onClose; OpenTower calls Show(true), casts Controller to UIMenuTower and
 * hands it that stored callback.
 */
using UnityEngine;
using System;

public class TowerBoxInfo
{
    public long id;
    public string name = string.Empty;
    public string icon = string.Empty;
    public int amount;
    public int quality;
    public ETowerBoxReward type;
}

public class MenuTower : MenuBase<MenuTower>
{
    public UIMenuTower m_menuCtrl;
    Action m_onClose;
    public void Show(Action onClose)
    {
        if (Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.lv < StaticConfigure.ins.playerAttr.towerLv)
        {
            Singleton<MenuMessageBox>.ins.Show(
                Localization.instance.Get("TOWER_CantEnter"),
                string.Empty, UIWidget.Pivot.Center, null, 0,
                E_ModalLayer.System);
            // A level below the threshold leaves the engine and m_onClose untouched.
            return;
        }
        Singleton<PlayerInfoManager>.ins.TowerEngine.EnterTowerMenu();
        m_onClose = onClose;
    }

    public void OpenTower()
    {
        Show(true);
        m_menuCtrl = Controller as UIMenuTower;
        m_menuCtrl.Initialize(m_onClose);
    }
}
