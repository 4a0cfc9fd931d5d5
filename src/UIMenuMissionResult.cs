using System;

//*********************************************************************
//  controller of MenuMissionResult: the rewards, one a line; OnOK closes it and runs onClose
//*********************************************************************
public class UIMenuMissionResult : MenuRootController
{
    public UILabel m_lbRewards;
    private Action m_onClose;

    public void Initialize(CKReward[] rewards, Action onClose)
    {
        string[] lines = Array.ConvertAll(rewards, x => x.Name + " x" + x.count);
        m_lbRewards.text = string.Join("\n", lines);
        m_onClose = onClose;
    }

    void OnOK()
    {
        Hide();
        if (m_onClose != null) {
            m_onClose();
        }
    }
}
