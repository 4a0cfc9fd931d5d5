/*
 * Controller for the finish-now dialog. Initiate stores the player's gold and points, the pot data
 * and the callback, sets the button labels, and repaints the content text every second using the
 * pot's current gold and point prices. The gold and point buttons hide the dialog. Outside the
 * tutorial, they show an error when the stored amount is below the price. Otherwise they call the
 * callback with true for gold or false for points. Close hides the dialog and destroys its object.
 */
using UnityEngine;
using System;

public class UIAlchemyFinishRightNowBox : MenuRootController 
{
    public UILabel mLabelTitle;
    public UILabel mLabelContent;
    public GameObject mButtonGold;
    public GameObject mButtonPoint;
    public GameObject mButtonClose;
    private Action<bool> m_OnCostGold;

    private int mMyGold;
    private int mMyPoint;
    private AlchemyPotInfo mAlchemyPotInfo;

    public void Initiate(int myGold, int myPoint, AlchemyPotInfo alchemyPotInfo, Action<bool> OnCostGold)
    {
        mMyGold = myGold;
        mMyPoint = myPoint;
        mAlchemyPotInfo = alchemyPotInfo;

        mLabelTitle.text = string.Empty;
        m_OnCostGold = OnCostGold;

        mButtonGold.transform.Find("Label").GetComponent<UILabel>().text = Localization.instance.Get("pam_finish_confirm_button_gold");
        mButtonPoint.transform.Find("Label").GetComponent<UILabel>().text = Localization.instance.Get("pam_finish_confirm_button_point");
        
        // Repaints at once and then every second with the pot's current prices, while mMyGold and
        // mMyPoint keep the values passed in.
        InvokeRepeating("RepaintContent", 0, 1);
    }

    void RepaintContent()
    {
        mLabelContent.text = string.Format(Localization.instance.Get("pam_finish_confirm_title"), mMyGold, mMyPoint)
            + "\n\n" + string.Format(Localization.instance.Get("pam_finish_confirm_content"), 
            mAlchemyPotInfo.GetGoldFinishAlchemy(), mAlchemyPotInfo.GetFriendshipPointFinishAlchemy());
    }

    void Start()
    {
        UIEventListener.Get(mButtonGold).onClick += OnButtonGoldClick;
        UIEventListener.Get(mButtonPoint).onClick += OnButtonPointClick;
        UIEventListener.Get(mButtonClose).onClick += OnButtonCloseClick;
    }

    void OnDestroy()
    {
        UIEventListener.Get(mButtonGold).onClick -= OnButtonGoldClick;
        UIEventListener.Get(mButtonPoint).onClick -= OnButtonPointClick;
        UIEventListener.Get(mButtonClose).onClick -= OnButtonCloseClick;
    }

    //+++++++++++++++++++++++++ 事件
    void OnButtonGoldClick(GameObject go)
    {
        Hide();

        // With 80 gold against a price of 100, the error shows and the callback is skipped; during
        // the tutorial the callback runs anyway.
        if (mMyGold < mAlchemyPotInfo.GetGoldFinishAlchemy() && !Singleton<TutorialManager>.ins.IsInTutorial)
        {
            Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("pam_finish_confirm_error_gold"), string.Empty);
            return;
        }

        if (m_OnCostGold != null)
        {
            m_OnCostGold(true);
        }
    }

    void OnButtonPointClick(GameObject go)
    {
        Hide();

        if (mMyPoint < mAlchemyPotInfo.GetFriendshipPointFinishAlchemy() && !Singleton<TutorialManager>.ins.IsInTutorial)
        {
            Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("pam_finish_confirm_error_point"), string.Empty);
            return;
        }

        if (m_OnCostGold != null)
        {
            m_OnCostGold(false);
        }
    }

    void OnButtonCloseClick(GameObject go)
    {
        Hide();

        Destroy(this.gameObject);
    }
}
