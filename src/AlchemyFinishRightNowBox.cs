/*
 * Opens the non-fullscreen finish-now dialog through the menu base, then passes the gold, points,
 * pot data and callback to its controller.
 */
using System;

public class AlchemyFinishRightNowBox : MenuBase<AlchemyFinishRightNowBox>
{
    public UIAlchemyFinishRightNowBox m_menuCtrl;
	public AlchemyFinishRightNowBox()
	{

	}
    public override bool IsFullScreen{get{return false;}}

    public void Show(int myGold, int myPoint, AlchemyPotInfo alchemyPotInfo, Action<bool> OnCostGold)
    {
        base.Show(true);

        m_menuCtrl = this.Controller as UIAlchemyFinishRightNowBox;
        m_menuCtrl.Initiate(myGold, myPoint, alchemyPotInfo, OnCostGold);
    }
}
