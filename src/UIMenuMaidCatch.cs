using System;
using UnityEngine;

//*********************************************************************
//  controller of MenuMaidCatch: after a battle the player may bind a
//  maid with a big or small contract item; the battle result tells
//  whether the maid was caught.
//*********************************************************************
public class UIMenuMaidCatch : MenuRootController
{
    public UIMaidInfoCatch m_maidInfo;      // card of the maid to catch
    public UILabel m_lbBigCount;            // big contract items held
    public UILabel m_lbSmallCount;          // small contract items held

    private int[] m_maidCardIDs;
    private int m_bigCount;
    private int m_smallCount;
    private BattleResult m_battleResult;

    public void Initialize(int[] maidCardIDs, int bigContractCount, int smallContractCount, BattleResult battleResult)
    {
        m_maidCardIDs = maidCardIDs;
        m_bigCount = bigContractCount;
        m_smallCount = smallContractCount;
        m_battleResult = battleResult;
        m_lbBigCount.text = m_bigCount.ToString();
        m_lbSmallCount.text = m_smallCount.ToString();
        m_maidInfo.m_CatchSuccess.gameObject.SetActive(false);
        m_maidInfo.m_CatchFail.gameObject.SetActive(false);
        SetContract(E_MaidContract.NoContract);
    }

    private void SetContract(E_MaidContract contract)
    {
        m_maidInfo.m_contractState = contract;
        m_maidInfo.ShowContracts();
        if (contract == E_MaidContract.NoContract) {
            // a contract needs its item
            m_maidInfo.m_btnBigContract.gameObject.SetActive(m_bigCount > 0);
            m_maidInfo.m_btnSmallContract.gameObject.SetActive(m_smallCount > 0);
        }
    }

    void OnBigContract()
    {
        if (m_bigCount > 0) {
            SetContract(E_MaidContract.BigContract);
        }
    }

    void OnSmallContract()
    {
        if (m_smallCount > 0) {
            SetContract(E_MaidContract.SmallContract);
        }
    }

    void OnCancelContract()
    {
        SetContract(E_MaidContract.NoContract);
    }

    /// <summary>
    /// Binds the maid with the chosen contract: caught when the battle result got this maid.
    /// </summary>
    void OnCatch()
    {
        if (m_maidInfo.m_contractState == E_MaidContract.NoContract) {
            return;
        }
        bool success = m_battleResult != null && m_maidCardIDs.Length > 0
            && Array.IndexOf(m_battleResult.m_getMaids, m_maidCardIDs[0]) >= 0;
        m_maidInfo.ShowCatchResult(success);
    }

    void OnExit()
    {
        Unload();
    }
}
