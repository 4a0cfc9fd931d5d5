/*
 * Opens the maid catch menu, then takes its controller as UIMenuMaidCatch and passes it the card
 * IDs, the big and small contract counts and the optional battle result.
 */
using System;


public class MenuMaidCatch : MenuBase<MenuMaidCatch> {

    public const int SMALL_CONTACT_ID = 40;
    public const int BIG_CONTACT_ID = 41;

    public UIMenuMaidCatch m_menuCtrl;

    public void Show(Int32[] maidCardIDs, Int32 bigContractCount, Int32 smallContractCount, BattleResult battleResult = null)
    {
        base.Show(true);

        // initialize catch controller
        m_menuCtrl = Controller as UIMenuMaidCatch;
        m_menuCtrl.Initialize(maidCardIDs, bigContractCount, smallContractCount, battleResult);
    }
}
