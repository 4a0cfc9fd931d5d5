using System;

//*********************************************************************
/// <summary>
/// controller of MenuGetMaid: lists the names of the maids a draw gave
/// </summary>
//*********************************************************************
public class UIMenuGetMaid : MenuRootController
{
    public UILabel m_lbTitle;   // how many maids joined
    public UILabel m_lbMaids;   // their names

    public void Initialize(int[] maidConfigIds)
    {
        m_lbTitle.text = string.Format(Localization.instance.Get("GETMAID_Title"), maidConfigIds.Length);
        string[] names = new string[maidConfigIds.Length];
        for( int i = 0; i < maidConfigIds.Length; i++ ) {
            int id = maidConfigIds[i];
            names[i] = Localization.instance.Get(StaticConfigure.ins.maids.Find(x => x.id == id).name);
        }
        m_lbMaids.text = string.Join(", ", names);
    }

    private void OnExit()
    {
        Unload();
    }
}
