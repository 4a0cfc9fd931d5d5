/*
 * Sets which parts of a maid card's catch panel are visible, based on m_contractState; nothing in
 * this class changes that state. Each of the three methods sets the same six objects to one
 * pattern per state. ShowContents is for the plain view, ShowContracts is for choosing or
 * cancelling a contract, and ShowCatchResult is for the outcome, which also adds a success or fail
 * overlay. A state that matches no branch leaves the objects as they were.
 */
using UnityEngine;

public class UIMaidInfoCatch : UIMaidInfo
{
    public Transform m_btnBigContract;
    public Transform m_btnSmallContract;
    public Transform m_btnCancelContract;
    public Transform m_ContractBigTrans;
    public Transform m_ContractSmallTrans;
    public Transform m_CatchSuccess;
    public Transform m_CatchFail;

    /// <summary>
    /// Starts as NoContract, so ShowContents on a fresh card shows the maid info panel and no
    /// contract marks.
    /// </summary>
    public E_MaidContract m_contractState = E_MaidContract.NoContract;

    public override void ShowContents()
    {
        // With no contract, only the maid info panel is shown. With a contract, the info is
        // replaced by the matching big or small contract mark, and all three contract buttons stay
        // hidden.
        if (m_contractState == E_MaidContract.NoContract)
        {
            m_maidInfoTrans.gameObject.SetActive(true);
            m_btnBigContract.gameObject.SetActive(false);
            m_btnSmallContract.gameObject.SetActive(false);
            m_btnCancelContract.gameObject.SetActive(false);
            m_ContractBigTrans.gameObject.SetActive(false);
            m_ContractSmallTrans.gameObject.SetActive(false);
        }
        else if (m_contractState == E_MaidContract.BigContract)
        {
            m_maidInfoTrans.gameObject.SetActive(false);
            m_btnBigContract.gameObject.SetActive(false);
            m_btnSmallContract.gameObject.SetActive(false);
            m_btnCancelContract.gameObject.SetActive(false);
            m_ContractBigTrans.gameObject.SetActive(true);
            m_ContractSmallTrans.gameObject.SetActive(false);
        }
        else if (m_contractState == E_MaidContract.SmallContract)
        {
            m_maidInfoTrans.gameObject.SetActive(false);
            m_btnBigContract.gameObject.SetActive(false);
            m_btnSmallContract.gameObject.SetActive(false);
            m_btnCancelContract.gameObject.SetActive(false);
            m_ContractBigTrans.gameObject.SetActive(false);
            m_ContractSmallTrans.gameObject.SetActive(true);
        }
    }


    public void ShowContracts()
    {
        // With no contract, both contract buttons are offered and the info is hidden. An existing
        // contract instead shows only the cancel button next to its mark.
        if (m_contractState == E_MaidContract.NoContract)
        {
            m_maidInfoTrans.gameObject.SetActive(false);
            m_btnBigContract.gameObject.SetActive(true);
            m_btnSmallContract.gameObject.SetActive(true);
            m_btnCancelContract.gameObject.SetActive(false);
            m_ContractBigTrans.gameObject.SetActive(false);
            m_ContractSmallTrans.gameObject.SetActive(false);
        }
        else if (m_contractState == E_MaidContract.BigContract)
        {
            m_maidInfoTrans.gameObject.SetActive(false);
            m_btnBigContract.gameObject.SetActive(false);
            m_btnSmallContract.gameObject.SetActive(false);
            m_btnCancelContract.gameObject.SetActive(true);
            m_ContractBigTrans.gameObject.SetActive(true);
            m_ContractSmallTrans.gameObject.SetActive(false);
        }
        else if (m_contractState == E_MaidContract.SmallContract)
        {
            m_maidInfoTrans.gameObject.SetActive(false);
            m_btnBigContract.gameObject.SetActive(false);
            m_btnSmallContract.gameObject.SetActive(false);
            m_btnCancelContract.gameObject.SetActive(true);
            m_ContractBigTrans.gameObject.SetActive(false);
            m_ContractSmallTrans.gameObject.SetActive(true);
        }
    }

    public void ShowCatchResult(bool success)
    {
        // Only the two contract states reset the panel. With NoContract, the current visibility is
        // kept and only the overlay below is switched on.
        if (m_contractState == E_MaidContract.BigContract)
        {
            m_maidInfoTrans.gameObject.SetActive(false);
            m_btnBigContract.gameObject.SetActive(false);
            m_btnSmallContract.gameObject.SetActive(false);
            m_btnCancelContract.gameObject.SetActive(false);
            m_ContractBigTrans.gameObject.SetActive(true);
            m_ContractSmallTrans.gameObject.SetActive(false);
        }
        else if (m_contractState == E_MaidContract.SmallContract)
        {
            m_maidInfoTrans.gameObject.SetActive(false);
            m_btnBigContract.gameObject.SetActive(false);
            m_btnSmallContract.gameObject.SetActive(false);
            m_btnCancelContract.gameObject.SetActive(false);
            m_ContractBigTrans.gameObject.SetActive(false);
            m_ContractSmallTrans.gameObject.SetActive(true);
        }

        // Each call switches on one overlay; this class never switches either overlay off.
        if (success)
        {
            m_CatchSuccess.gameObject.SetActive(true);
        }
        else
        {
            m_CatchFail.gameObject.SetActive(true);
        }
    }
}
